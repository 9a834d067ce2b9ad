/// <summary>
/// Where a goods tip is opened from; it picks the tip's buttons.
/// </summary>
public enum ShowType
{
    SHOW_OTHER,             // 只查看
    SHOW_TEMPLESTORAGE,     // 神殿仓库
}
