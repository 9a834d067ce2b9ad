/// <summary>
/// 物品 the player owns (package, equipment, store): its id, kind (OrgName, the goods table's
/// name), count and slot.
/// </summary>
public class Goods
{
    public uint ID;
    public string OrgName = string.Empty;
    public int Num;
    public byte Pos;
    public int nPlace;

    /// <summary>
    /// Reads the goods record of a packet: uint id, string original name, int count, byte slot.
    /// nPlace is the ItemMoveType it lives in. False when the record names another kind of goods
    /// than before (its look must be applied again).
    /// </summary>
    public bool GoodsUpdate(BinarySerializer ser, int nPlace)
    {
        ID = ser.ReadUInt();
        string name = ser.ReadString();
        Num = ser.ReadInt();
        Pos = ser.ReadByte();
        this.nPlace = nPlace;
        bool bSame = name == OrgName;
        OrgName = name;
        return bSame;
    }
}
