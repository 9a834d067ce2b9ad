using ProtoBuf;

/// <summary>
/// 商店物品: one offer of an NPC shop (index is the goods index, pricetype the currency).
/// </summary>
[ProtoContract]
public class ShopGoods
{
    [ProtoMember(1)] public int posindex;
    [ProtoMember(2)] public uint index;
    [ProtoMember(3)] public uint dwPrice;
    [ProtoMember(4)] public int pricetype;
}
