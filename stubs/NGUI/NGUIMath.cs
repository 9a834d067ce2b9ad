// Stand-in for NGUI 2.x NGUIMath: the spring step the spring components use.
using UnityEngine;

static class NGUIMath
{
    /// <summary>Moves from toward to as a spring of the given strength does over deltaTime (1 ms steps).</summary>
    public static Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime)
    {
        if (deltaTime > 1f) deltaTime = 1f;
        int ms = Mathf.RoundToInt(deltaTime * 1000f);
        float step = 0.001f * strength;
        float cumulative = 0f;
        for (int i = 0; i < ms; ++i) cumulative = Mathf.Lerp(cumulative, 1f, step);
        return from + (to - from) * cumulative;
    }
}
