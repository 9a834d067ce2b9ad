using System.Xml.Serialization;

public enum AssetType
{
    Texture,
}

/// <summary>
/// One asset bundle of an asset list. UpdateVersion names the server folder it is downloaded from;
/// Pos: 0 in StreamingAssets, 1 in AssetManager.SaveRootPath.
/// </summary>
public class AssetsData
{
    [XmlAttribute("Name")]
    public string Name;

    [XmlAttribute("Type")]
    public AssetType Type;

    [XmlAttribute("Vesion")]
    public string Vesion;

    [XmlAttribute("UpdateVersion")]
    public string UpdateVersion;

    [XmlAttribute("strMaterials")]
    public string strMaterials;

    [XmlAttribute("Pos")]
    public int Pos;

    public void Clone(AssetsData data)
    {
        Name = data.Name;
        Type = data.Type;
        Vesion = data.Vesion;
        UpdateVersion = data.UpdateVersion;
        strMaterials = data.strMaterials;
    }
}
