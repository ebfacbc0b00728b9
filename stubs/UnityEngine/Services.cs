// Stand-in for the Unity engine: simulated time, PlayerPrefs, Input, Debug, Screen, Application and their enums.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Simulated time: each frame lasts captureDeltaTime, scaled by timeScale.
    /// </summary>
    public static class Time
    {
        internal static double _time;

        internal static double _unscaledTime;

        internal static double _fixedTime;

        private static float _deltaTime;

        /// <summary>
        /// Unscaled length of a frame (default 1/60 s).
        /// </summary>
        public static float captureDeltaTime { get; set; } = 1f / 60f;

        /// <summary>
        /// Speed of scaled time (0 stops it).
        /// </summary>
        public static float timeScale { get; set; } = 1;

        /// <summary>
        /// Scaled length of this frame; inside FixedUpdate, the fixed step.
        /// </summary>
        public static float deltaTime => Engine._inFixed ? fixedDeltaTime : _deltaTime;

        /// <summary>
        /// Unscaled length of this frame.
        /// </summary>
        public static float unscaledDeltaTime { get; private set; }

        /// <summary>
        /// Length of a fixed step, 0.02 s of scaled time.
        /// </summary>
        public static float fixedDeltaTime => 0.02f;

        /// <summary>
        /// Unscaled simulated time since the start.
        /// </summary>
        public static float realtimeSinceStartup => (float)_unscaledTime;

        /// <summary>
        /// Number of frames run.
        /// </summary>
        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            frameCount++;
            unscaledDeltaTime = captureDeltaTime;
            _deltaTime = captureDeltaTime * timeScale;
            _unscaledTime += unscaledDeltaTime;
            _time += _deltaTime;
        }
    }

    /// <summary>
    /// Player preferences, kept in memory.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> _ints = new Dictionary<string, int>();

        /// <summary>
        /// The int stored under <paramref name="key"/>, else <paramref name="defaultValue"/>.
        /// </summary>
        public static int GetInt(string key, int defaultValue) => _ints.TryGetValue(key, out int value) ? value : defaultValue;

        /// <summary>
        /// Stores an int under <paramref name="key"/>.
        /// </summary>
        public static void SetInt(string key, int value) => _ints[key] = value;
    }

    /// <summary>
    /// Keyboard state, set by the host.
    /// </summary>
    public static class Input
    {
        internal static readonly Dictionary<KeyCode, int> _down = new Dictionary<KeyCode, int>();

        /// <summary>
        /// Presses (from the next frame on) or releases a key.
        /// </summary>
        public static void SetKey(KeyCode key, bool down)
        {
            if (!down)
            {
                _down.Remove(key);
            }
            else if (!_down.ContainsKey(key))
            {
                _down[key] = Time.frameCount + 1;
            }
        }

        /// <summary>
        /// Whether the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) => _down.ContainsKey(key);

        /// <summary>
        /// Whether the key went down for this frame.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => _down.TryGetValue(key, out int frame) && frame == Time.frameCount;
    }

    /// <summary>
    /// Keys.
    /// </summary>
    public enum KeyCode
    {
        LeftControl = 306
    }

    /// <summary>
    /// Log messages, written to standard output.
    /// </summary>
    public static class Debug
    {
        /// <summary>
        /// Logs a message.
        /// </summary>
        public static void Log(object message) => Console.WriteLine(message);

        /// <summary>
        /// Logs a message about <paramref name="context"/>.
        /// </summary>
        public static void Log(object message, Object context) => Console.WriteLine(message);

        /// <summary>
        /// Logs a formatted message.
        /// </summary>
        public static void LogFormat(string format, params object[] args) => Console.WriteLine(format, args);

        /// <summary>
        /// Logs a formatted message about <paramref name="context"/>.
        /// </summary>
        public static void LogFormat(Object context, string format, params object[] args) => Console.WriteLine(format, args);

        /// <summary>
        /// Logs an error.
        /// </summary>
        public static void LogError(object message) => Console.WriteLine("Error: " + message);

        internal static void Exception(Exception e) => Console.WriteLine("Exception: " + e);
    }

    /// <summary>
    /// The screen, sized by the host (default 1080 × 1920 at 420 dpi).
    /// </summary>
    public static class Screen
    {
        /// <summary>
        /// Width in pixels.
        /// </summary>
        public static int width { get; set; } = 1080;

        /// <summary>
        /// Height in pixels.
        /// </summary>
        public static int height { get; set; } = 1920;

        /// <summary>
        /// Pixels per inch.
        /// </summary>
        public static float dpi { get; set; } = 420;
    }

    /// <summary>
    /// The running application: an Android player.
    /// </summary>
    public static class Application
    {
        /// <summary>
        /// The platform: Android, settable by the host or a test.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;

        /// <summary>
        /// False: not the editor.
        /// </summary>
        public static bool isEditor => false;

        /// <summary>
        /// The application's identifier, settable by the host.
        /// </summary>
        public static string identifier { get; set; } = "com.example.game";

        /// <summary>
        /// The address that OpenURL last opened.
        /// </summary>
        public static string lastOpenedURL { get; private set; }

        /// <summary>
        /// Opens an address: records and prints it.
        /// </summary>
        public static void OpenURL(string url)
        {
            lastOpenedURL = url;
            Console.WriteLine("OpenURL: " + url);
        }
    }

    /// <summary>
    /// Platforms.
    /// </summary>
    public enum RuntimePlatform
    {
        IPhonePlayer = 8,
        Android = 11
    }

    /// <summary>
    /// How an object is hidden and saved.
    /// </summary>
    [Flags]
    public enum HideFlags
    {
        None = 0,
        HideInHierarchy = 1,
        HideInInspector = 2,
        HideAndDontSave = 61
    }
}
