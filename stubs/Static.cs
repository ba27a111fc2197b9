// Stand-in for Unity's static classes (UnityEngine): Time, Input, Random, Application, Debug.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Input
    {
        internal static HashSet<string> released = new HashSet<string>();

        /// <summary>True in the frame in which Engine.Release let the key go.</summary>
        public static bool GetKeyUp(string name) => released.Contains(name);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>The upper bound is exclusive.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Application
    {
        /// <summary>Loads at the end of the frame, through the builder that the host registered.</summary>
        public static void LoadLevel(int index) => Engine.levelToLoad = index;
    }

    /// <summary>Draws nothing.</summary>
    public static class Debug
    {
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }
}
