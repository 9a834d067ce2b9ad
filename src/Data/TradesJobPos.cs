/// <summary>
/// 商战职位: the four posts a governor appoints are 1..4 (PlayerId/StrName slots of UITradeWar).
/// </summary>
public enum TradesJobPos
{
    eInvalid = 0,
    eIronStremGuid,
    eIronYardGuid,
    eThugsTown,
    eThugsForest,
    eMaxJob,
}
