/// <summary>
/// The use of the map the player is in (room usage); 0 is an ordinary map (city or field).
/// </summary>
public enum SCENETYPE
{
    ROOM_USAGE_NORMAL = 0,
    ROOM_USAGE_ONEPLAYE,
    ROOM_USAGE_WHIRLWIND,
    ROOM_USAGE_LEADERWAR,
    ROOM_USAGE_CAMPBATTLE,
    ROOM_USAGE_FAMILYREGION,
    ROOM_USAGE_GODCEMETERY,
    ROOM_USAGE_DOTA,
    ROOM_USAGE_ARENAPUBLIC,
    ROOM_USAGE_TRADEWAR,
    ROOM_USAGE_EXPRESS,
    ROOM_USAGE_LEVELARENA,
    ROOM_USAGE_WORLDTREE,
}
