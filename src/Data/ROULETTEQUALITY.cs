/// <summary>
/// 物品品质: above ROULETTEQUALITY_1 (plain) goods show a quality badge.
/// </summary>
public enum ROULETTEQUALITY
{
    ROULETTEQUALITY_1 = 1,
}
