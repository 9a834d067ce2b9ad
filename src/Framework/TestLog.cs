using UnityEngine;

/// <summary>
/// Trace of the platform SDK's replies, kept apart from the game's own log by its prefix.
/// </summary>
public class TestLog
{
    public static void Log(string str)
    {
        Debug.Log("[TestLog] " + str);
    }
}
