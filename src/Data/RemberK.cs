using System.Collections.Generic;

/// <summary>
/// The remembered login accounts (LocalSetting: PlayerPrefs KeyLog1 / KeySDKLog, as XML).
/// </summary>
public class RemberK
{
    public List<RKeyList> keyList = new List<RKeyList>();
}
