/// <summary>
/// 阵营战的两方 (CampPlayer.camp).
/// </summary>
public enum ECampWarTeam
{
    DunHuang = 1,   // 敦煌
    ChangAn = 2,    // 长安
}
