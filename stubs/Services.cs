// Stand-in for Unity's runtime services: Time (fixed frames of 1/60 s), Input (set by the host),
// PlayerPrefs (a plain key=value file whose path the host sets), Random, Application, Debug and
// the device's Handheld.Vibrate. Each prints or keeps what Unity would show or keep.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { Escape }

    public enum RuntimePlatform { Android, IPhonePlayer }

    public static class Time
    {
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static int frameCount { get; private set; }
        /// <summary>
        /// Every frame lasts exactly 1/60 s here; Unity measures each real frame.
        /// </summary>
        public static float unscaledDeltaTime => 1f / 60;
        public static float deltaTime => unscaledDeltaTime * timeScale;

        internal static void Advance()
        {
            frameCount++;
            time += deltaTime;
            unscaledTime += unscaledDeltaTime;
        }

        internal static void Reset()
        {
            time = unscaledTime = frameCount = 0;
            timeScale = 1;
        }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> _keysDown = new HashSet<KeyCode>();
        static bool _held, _down, _up;

        public static Vector3 mousePosition { get; private set; }
        public static bool GetKeyDown(KeyCode key) => _keysDown.Contains(key);
        /// <summary>
        /// The button argument is ignored, so every button reads the one host-set state; Unity
        /// tracks each button separately.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => _down;
        public static bool GetMouseButtonUp(int button) => _up;

        /// <summary>Host: the key is down during the next frame.</summary>
        public static void PressKey(KeyCode key) => _keysDown.Add(key);

        /// <summary>Host: the mouse button and pointer during the next frame.</summary>
        public static void SetMouse(bool held, Vector3 position)
        {
            _down = held && !_held;
            _up = !held && _held;
            _held = held;
            mousePosition = position;
        }

        internal static void EndFrame()
        {
            _keysDown.Clear();
            _down = _up = false;
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> _values = new Dictionary<string, string>();
        static string _path;

        /// <summary>Host setting: the file read now and written at every change; null keeps prefs in memory.</summary>
        public static string path
        {
            get => _path;
            set
            {
                _path = value;
                _values.Clear();
                if (File.Exists(value))
                    foreach (var line in File.ReadAllLines(value).Where(l => l.Contains('=')))
                        _values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
            }
        }

        public static int GetInt(string key, int defaultValue = 0) =>
            _values.TryGetValue(key, out var value) && int.TryParse(value, out var number) ? number : defaultValue;

        public static void SetInt(string key, int value)
        {
            _values[key] = value.ToString();
            // Rewrites the whole file on every set, whereas Unity keeps changes in memory until
            // Save or quit.
            if (_path != null)
                File.WriteAllLines(_path, _values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Random
    {
        static System.Random _random = new System.Random();

        public static void InitState(int seed) => _random = new System.Random(seed);
        public static int Range(int minInclusive, int maxExclusive) =>
            maxExclusive <= minInclusive ? minInclusive : _random.Next(minInclusive, maxExclusive);
    }

    public static class Application
    {
        /// <summary>Set by the host.</summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static int targetFrameRate { get; set; }
        public static event Action quitting;

        public static void OpenURL(string url) => Debug.Log("open url: " + url);

        /// <summary>
        /// Only prints and raises quitting; the process keeps running, unlike a Unity player, which
        /// exits.
        /// </summary>
        public static void Quit()
        {
            Debug.Log("application quit");
            quitting?.Invoke();
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("error: " + message);
        public static void LogException(Exception exception) => Console.WriteLine("exception: " + exception);
    }

    public static class Handheld
    {
        public static void Vibrate() => Debug.Log("vibrate");
    }
}
