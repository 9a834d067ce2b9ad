/// <summary>
/// 幻化 (wing illusion) unlocked by the main player: seconds left and the id it renews with.
/// </summary>
public class RideIllusionInfo
{
    public uint illusionID;
    public uint LastSecond;
    public uint renewID;
}
