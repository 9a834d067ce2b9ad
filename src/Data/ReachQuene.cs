/// <summary>
/// A queued "reached" notice of UIReach: its kind (1 achievement, else wealth) and the name shown.
/// </summary>
public class ReachQuene
{
    public int type;
    public string name;
}
