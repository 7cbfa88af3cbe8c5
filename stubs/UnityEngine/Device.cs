// Stand-in for Unity's engine: time, the console, scenes, and the device's input and screen,
// which answer what the host's caller sets.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public static class Time {
        public static float deltaTime;
        public static float time;
    }

    public static class Debug {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception.Message); }
    }

    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

    public static class Application {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static string loadedLevelName = "";

        /// <summary>Within a frame the scene changes at its end, as in Unity.</summary>
        public static void LoadLevel(string name) { Host.LoadLevel(name); }
    }

    public static class Screen {
        public static int width = 800;
        public static int height = 480;
    }

    public enum KeyCode { Space }

    public struct Touch {
        public Vector2 position;
    }

    public static class Input {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static Touch[] touches = new Touch[0];
        public static Vector3 acceleration;

        public static int touchCount { get { return touches.Length; } }
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0; }
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }

        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
        public static void SetKey(KeyCode key, bool down) {
            if (down) {
                keys.Add(key);
            } else {
                keys.Remove(key);
            }
        }
    }

    public struct Rect {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class GUI {
        static string pressed;

        /// <summary>The caller presses the button with this text; the next Button call for it answers true.</summary>
        public static void Press(string text) { pressed = text; }

        public static bool Button(Rect position, string text) {
            if (pressed != text) {
                return false;
            }
            pressed = null;
            return true;
        }
    }
}
