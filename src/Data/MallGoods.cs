using ProtoBuf;

/// <summary>
/// 商城物品: one offer of the cash shop (index is the goods index, pricetype the currency).
/// </summary>
[ProtoContract]
public class MallGoods
{
    [ProtoMember(1)] public int type;
    [ProtoMember(2)] public int posindex;
    [ProtoMember(3)] public uint index;
    [ProtoMember(4)] public int newprice;
    [ProtoMember(5)] public int pricetype;
}
