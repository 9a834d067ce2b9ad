using UnityEngine;

/// <summary>
/// The head UI of another player, on node "OtherHeadUI" of the top-right UI, which only shows and
/// hides it.
/// </summary>
public class UIPlayerInfo : MonoBehaviour
{
}
