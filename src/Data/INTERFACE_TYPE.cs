/// <summary>
/// The windows an activity row can open (SetList.LinkTarget names one when LinkType is 1).
/// </summary>
public enum INTERFACE_TYPE
{
    UIROOM = 1,         // 副本
    UIARENA,            // 竞技场
    UIGODSCEMTERY,      // 神之墓地
    UITRADEWAR,         // 商战
    UIDUEL,             // 决斗神殿
}
