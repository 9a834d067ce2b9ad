using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The updater's texts (Resources/UpdateTips.txt, one tip a line), read by index: tiplist[i].str.
/// </summary>
public class Language
{
    public List<Tip> tiplist = new List<Tip>();

    public Language()
    {
        TextAsset asset = Resources.Load("UpdateTips") as TextAsset;
        if (asset == null)
        {
            return;
        }
        foreach (string line in asset.text.Replace("\r", string.Empty).TrimEnd('\n').Split('\n'))
        {
            tiplist.Add(new Tip { str = line });
        }
    }

    public class Tip
    {
        public string str;
    }
}
