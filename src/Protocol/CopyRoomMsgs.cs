/// <summary>
/// Team duplicate family (CMDLocalClientParam.nscopyroom). The VIP family (VipMatchMsgs.cs) reuses
/// MSG_COPYROOM_ENTER for its VIP value update.
/// </summary>
public enum CopyRoomMsg
{
    MSG_COPYROOM_ENTER = 1,
}
