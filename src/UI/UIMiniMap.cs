using UnityEngine;

/// <summary>
/// The scene's small map: child "Map" (UITexture) shows the map texture and moves under the fixed
/// centre so that the followed role stays in the middle; child "MapName" (UILabel) shows the map's
/// name. mapScale turns world units (x, z) into map pixels.
/// </summary>
public class UIMiniMap : MonoBehaviour
{
    public float mapScale = 1f;

    UITexture texMap;
    UILabel labName;
    Transform target;

    void InitCompent()
    {
        if (texMap != null)
        {
            return;
        }
        texMap = transform.FindChild("Map").GetComponent<UITexture>();
        labName = transform.FindChild("MapName").GetComponent<UILabel>();
    }

    public void Init(Texture map, Transform role)
    {
        InitCompent();
        texMap.mainTexture = map;
        target = role;
        Follow();
    }

    public void SetMapName(string mapName)
    {
        InitCompent();
        labName.text = mapName;
    }

    void Update()
    {
        Follow();
    }

    void Follow()
    {
        if (target == null || texMap == null)
        {
            return;
        }
        Vector3 pos = target.position;
        texMap.transform.localPosition = new Vector3(-pos.x * mapScale, -pos.z * mapScale, texMap.transform.localPosition.z);
    }
}
