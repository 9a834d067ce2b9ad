/// <summary>
/// A buff on a role: its icon, its whole length and the time left (seconds).
/// </summary>
public class Buff
{
    public string Icon = string.Empty;
    public float LastTime;
    public float RemainderTime;
}
