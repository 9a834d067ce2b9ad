using ProtoBuf;

/// <summary>
/// 好友: a friend of the main player, as the relation list keeps it (DataManager.friendList).
/// </summary>
[ProtoContract]
public class FriendInfo
{
    [ProtoMember(1)] public uint dwUserID;
    [ProtoMember(2)] public string szName;
}
