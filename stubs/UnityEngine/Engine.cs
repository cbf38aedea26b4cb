// Stand-in for the Unity engine: the player loop, time, input, screen, saved preferences and the host's calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    // What the host does in Unity's place: start afresh, run frames, press the mouse button, keep a prefab out of the scene.
    public static class Engine
    {
        internal static List<KeyValuePair<float, Action>> invokes = new List<KeyValuePair<float, Action>>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();

        public static void Reset()
        {
            GameObject.all.Clear();
            invokes.Clear();
            coroutines.Clear();
            Time.time = 0f;
            Input.pressed = false;
            PlayerPrefs.Load();
        }

        public static void Asset(GameObject _prefab)
        {
            _prefab.asset = true;
        }

        public static void Tap()
        {
            Input.pressed = true;
        }

        // One frame: Start for the new behaviours, then FixedUpdate and Update, the invokes that are due and a step of each coroutine.
        public static void Frame(float _dt)
        {
            Time.deltaTime = _dt;
            Time.time += _dt;
            foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (b.enabled && !b.started)
                {
                    b.started = true;
                    b.Send("Start");
                }
            }
            foreach (string message in new[] { "FixedUpdate", "Update" })
            {
                foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>())
                {
                    if (b.enabled && b.started && b.gameObject.activeInHierarchy && b.gameObject.InScene)
                        b.Send(message);
                }
            }
            foreach (KeyValuePair<float, Action> due in invokes.FindAll(i => i.Key <= Time.time))
            {
                invokes.Remove(due);
                due.Value();
            }
            coroutines.RemoveAll(c => !c.routine.MoveNext());
            Input.pressed = false;
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    public static class Input
    {
        internal static bool pressed;

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && pressed;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 720 by 1280 pixels; in Unity these report the actual screen or window size.
        /// </summary>
        public static int width = 720;
        public static int height = 1280;
    }

    public enum SystemLanguage
    {
        Belarusian,
        English,
        Russian,
        Ukrainian
    }

    public static class Application
    {
        public static SystemLanguage systemLanguage
        {
            get
            {
                // Only Russian, Ukrainian and Belarusian are recognised from the UI culture, and
                // any other language reports English, where Unity has many more languages.
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "ru": return SystemLanguage.Russian;
                    case "uk": return SystemLanguage.Ukrainian;
                    case "be": return SystemLanguage.Belarusian;
                    default: return SystemLanguage.English;
                }
            }
        }

        public static void OpenURL(string url)
        {
            // Only prints the URL; Unity opens it in the browser or the app that handles it.
            Console.WriteLine("OpenURL: " + url);
        }
    }

    // Kept in PlayerPrefs.txt in the working folder, a "key value" a line, written at Save.
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        internal static void Load()
        {
            values = new Dictionary<string, int>();
            if (!File.Exists(file))
                return;
            foreach (string line in File.ReadAllLines(file))
            {
                string[] kv = line.Split(' ');
                values[kv[0]] = int.Parse(kv[1]);
            }
        }

        /// <summary>
        /// Only integers are kept; Unity's PlayerPrefs also stores floats and strings.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0)
        {
            if (values == null)
                Load();
            return values.TryGetValue(key, out int v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            GetInt(key);
            values[key] = value;
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> kv in values)
                lines.Add(kv.Key + " " + kv.Value);
            File.WriteAllLines(file, lines);
        }

        public static void DeleteAll()
        {
            values = new Dictionary<string, int>();
            Save();
        }
    }

    public static class Mathf
    {
        public static int FloorToInt(float f)
        {
            return (int)Math.Floor(f);
        }
    }

    public static class Random
    {
        static System.Random rnd = new System.Random();

        public static int Range(int min, int max)
        {
            return rnd.Next(min, max);
        }
    }
}
