/*
 * Destroys the GameObject it is attached to whenever FinishMove is invoked.
 */
using UnityEngine;

public class DeletEffect : MonoBehaviour
{
	void FinishMove()
	{
		UnityEngine.Object.Destroy(gameObject);
	}

}
