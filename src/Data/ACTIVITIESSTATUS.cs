/// <summary>
/// The state of an activity at a time (Helper.BInTime).
/// </summary>
public enum ACTIVITIESSTATUS
{
    ACTIVITIESSTATUS_1 = 1,     // 未开启
    ACTIVITIESSTATUS_2,         // 进行中
}
