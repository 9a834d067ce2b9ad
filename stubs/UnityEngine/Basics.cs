// Stand-in for Unity's small engine services: simulated time, the console log, attributes,
// application paths and level loading, quality settings, random numbers, yield instructions.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public const float step = 0.02f;
        public static float time { get; private set; }
        public static int frameCount { get; private set; }
        public static float deltaTime { get { return step; } }
        public static float fixedDeltaTime { get { return step; } }
        /// <summary>
        /// Returns the simulated clock, so it moves only when Advance is called. Unity's
        /// realtimeSinceStartup is real elapsed time instead.
        /// </summary>
        public static float realtimeSinceStartup { get { return time; } }

        internal static void Advance()
        {
            frameCount++;
            time = frameCount * step;
        }

        internal static void Reset()
        {
            frameCount = 0;
            time = 0f;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }

        public static void LogError(object message) { Console.WriteLine("Error: " + message); }

        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
    }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        internal static string persistentDataPathValue = Path.Combine(Path.GetTempPath(), "unity-stand-in");

        public static string persistentDataPath { get { return persistentDataPathValue; } }
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
        public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>
        /// Counts the calls to LoadLevel here. Unity's loadedLevel is the index of the level loaded
        /// last.
        /// </summary>
        public static int loadedLevel { get; private set; }

        public static void LoadLevel(string name)
        {
            loadedLevel++;
            Debug.Log("[engine] LoadLevel " + name);
            World.LoadLevel();
        }
    }

    public static class QualitySettings
    {
        public static int currentLevel { get; private set; }

        public static void SetQualityLevel(int index) { currentLevel = index; }
    }

    public static class Random
    {
        static System.Random source = new System.Random();

        public static int Range(int min, int max) { return max <= min ? min : source.Next(min, max); }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
