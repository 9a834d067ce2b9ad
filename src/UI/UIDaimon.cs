/// <summary>
/// 伙伴界面. The first commit has no companion window, so UIManager.GetUIDaimon finds none and
/// NetManager skips it; a window of this class would be handed every companion message.
/// </summary>
public class UIDaimon : UIWindow
{
    public void EventMsg(CmdInfo cmd)
    {
        Helper.Log.Invoke("未处理消息, msg.Param:" + cmd.Param);
    }
}
