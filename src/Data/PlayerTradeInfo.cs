/// <summary>
/// A player's family (商会): its id (0: none) and the player's job in it (1 leader, 2 deputy).
/// </summary>
public class PlayerTradeInfo
{
    public uint tradeID;
    public byte szFamilyJob;
}
