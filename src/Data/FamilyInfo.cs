/// <summary>
/// 家族 (商会) of the main player as the family messages give it; unFamilyID 0: none.
/// </summary>
public class FamilyInfo
{
    public uint unFamilyID;
}
