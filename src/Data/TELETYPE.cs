/// <summary>
/// 传送类型 of MSGC2S_MISC_CHUANSONG (3, the camp quest teleport, is sent as a number).
/// </summary>
public enum TELETYPE
{
    TELETYPE_TRADEENTRY = 4,    // 进入商战地图
}
