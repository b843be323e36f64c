// Stands in for the Unity engine: its settings, clock and devices, set by whoever plays the engine.
using System;

namespace UnityEngine
{
    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;

        public static int targetFrameRate { get; set; }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }
    }

    public static class Time
    {
        /// <summary>
        /// In this stub the clock is settable and moves only when the caller sets it; in Unity it
        /// is read-only and the engine advances it.
        /// </summary>
        public static float time { get; set; }

        public static float realtimeSinceStartup { get; set; }
    }

    public static class Input
    {
        public static bool anyKey { get; set; }

        public static int touchCount { get; set; }

        public static Vector2 mouseScrollDelta { get; set; }

        public static Vector3 mousePosition { get; set; }
    }

    public static class Mathf
    {
        public static float Max(float a, float b)
        {
            return a > b ? a : b;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine(message);
        }
    }

    public struct Vector2
    {
        public static readonly Vector2 zero = new Vector2();

        public float x;
        public float y;

        public static bool operator ==(Vector2 a, Vector2 b)
        {
            // This stub compares the fields exactly, unlike Unity, which also counts nearly equal
            // vectors as equal.
            return a.x == b.x && a.y == b.y;
        }

        public static bool operator !=(Vector2 a, Vector2 b)
        {
            return !(a == b);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public static bool operator ==(Vector3 a, Vector3 b)
        {
            return a.x == b.x && a.y == b.y && a.z == b.z;
        }

        public static bool operator !=(Vector3 a, Vector3 b)
        {
            return !(a == b);
        }
    }

    public class WWW
    {
        public WWW(string url)
        {
            this.url = url;
        }

        public string url { get; private set; }
    }
}
