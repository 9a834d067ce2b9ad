using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// 资源管理: knows where each listed asset bundle lies (StreamingAssets or the downloaded folder),
/// loads it on Down and serves resources from it, or from Resources for an asset in no bundle.
/// </summary>
public class AssetManager : UnitySingleton<AssetManager>, IManager
{
    private Dictionary<string, AssetsData> assetsInfo = new Dictionary<string, AssetsData>();
    private Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle>();

    /// <summary>
    /// The folder of the downloaded asset bundles, ending with a separator.
    /// </summary>
    public static string SaveRootPath
    {
        get { return Path.Combine(Application.persistentDataPath, "Assets") + Path.DirectorySeparatorChar; }
    }

    public void SetAssetsInfo(AssetsData data)
    {
        assetsInfo[Key(data.Name, data.Type)] = data;
    }

    public string GetUrl(string baseUrl, string name)
    {
        return baseUrl + name + ".unity3d";
    }

    /// <summary>
    /// Loads the bundle of a listed asset; an asset in no list is left to Resources.
    /// </summary>
    public IEnumerator Down(string name, AssetType type)
    {
        string key = Key(name, type);
        AssetsData data;
        if (bundles.ContainsKey(key) || !assetsInfo.TryGetValue(key, out data))
        {
            yield break;
        }
        string url = data.Pos == 1 ? "file://" + SaveRootPath + name + ".unity3d" : Helper.GetAssetPath(name + ".unity3d");
        WWW www = new WWW(url);
        yield return www;
        if (www.error == null)
        {
            bundles[key] = www.assetBundle;
        }
        else
        {
            Helper.LogError(www.error);
        }
    }

    public UnityEngine.Object GetResource(string name, AssetType type)
    {
        AssetBundle bundle;
        if (bundles.TryGetValue(Key(name, type), out bundle))
        {
            return bundle.Load(name, typeof(Texture));
        }
        return Resources.Load(name, typeof(Texture));
    }

    public void Unload(string name, AssetType type)
    {
        string key = Key(name, type);
        AssetBundle bundle;
        if (bundles.TryGetValue(key, out bundle))
        {
            bundle.Unload(false);
            bundles.Remove(key);
        }
    }

    private static string Key(string name, AssetType type)
    {
        return type + "/" + name;
    }
}
