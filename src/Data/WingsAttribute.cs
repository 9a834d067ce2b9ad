/// <summary>
/// 翅膀状态 (Player.m_nWingsState).
/// </summary>
public enum WingsAttribute
{
    WingsSecond = 2,
}
