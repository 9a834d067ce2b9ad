using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// 资源列表: the asset list of the client (StreamingAssets/UpdateClient.unity3d), of the update
/// server (UpdateServer.unity3d) and of the downloaded assets (PlayerPrefs "K_PAS").
/// </summary>
[XmlRoot("AssetsXml")]
public class AssetsXml
{
    [XmlAttribute("BasicLevel")]
    public int BasicLevel;

    [XmlAttribute("BasicVersion")]
    public string BasicVersion = string.Empty;      //安装包版本

    [XmlElement("Asset")]
    public List<AssetsData> AssetsList = new List<AssetsData>();

    /// <summary>
    /// The update version this list holds of the asset, or an empty string.
    /// </summary>
    public string GetVesion(string name)
    {
        AssetsData data = AssetsList.Find(d => d.Name == name);
        return data == null ? string.Empty : data.UpdateVersion;
    }

    public AssetsData GetData(string name, AssetType type)
    {
        return AssetsList.Find(d => d.Name == name && d.Type == type);
    }

    /// <summary>
    /// Records a downloaded asset, replacing the entry of the same name and type.
    /// </summary>
    public void SetForUpdate(AssetsData data)
    {
        AssetsList.RemoveAll(d => d.Name == data.Name && d.Type == data.Type);
        AssetsList.Add(data);
    }
}
