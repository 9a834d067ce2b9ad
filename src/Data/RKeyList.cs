/// <summary>
/// One remembered account: its key, whether it logged in last, and its last server (ServerName is
/// stored DES-encrypted).
/// </summary>
public class RKeyList
{
    public string name = string.Empty;
    public string key = string.Empty;
    public bool Last;
    public int MaxServerID;
    public int ServerID;
    public string ServerName = string.Empty;

    public string ShowServerName
    {
        get { return Helper.DecryptDES(ServerName); }
    }
}
