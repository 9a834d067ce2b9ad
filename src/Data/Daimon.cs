/// <summary>
/// 元神 (companion) of the main player; daimoninfo is its table entry (by baseIndex).
/// </summary>
public class Daimon
{
    public int baseIndex;
    public uint id;
    public uint curexp;
    public byte level;
    public byte pos;
    public byte procState;
    public DaimonInfo daimoninfo;
}
