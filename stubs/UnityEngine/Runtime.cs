// Stand-in for the Unity engine's runtime services the scripts call: Time, Application (scene
// loads go through EngineHost, Quit ends the player), PlayerPrefs in memory (the host reads and
// writes them in the player's data folder), Resources over the blank placeholders
// copied beside the build, Debug, Random, coroutine yields and the inspector attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
    }

    public static class Application
    {
        public static string persistentDataPath { get; internal set; }
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; }

        /// <summary>
        /// The load happens at the end of the frame.
        /// </summary>
        public static void LoadLevel(string name)
        {
            EngineHost.RequestLoad(name);
        }

        public static void LoadLevel(int index)
        {
            EngineHost.RequestLoad(index);
        }

        public static void LoadLevelAsync(string name)
        {
            EngineHost.RequestLoad(name);
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            EngineHost.Quitting = true;
        }

        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL " + url);
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            values[key] = value;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }

        /// <summary>
        /// One key a line: name, type (int or float) and value, separated by tabs.
        /// </summary>
        internal static void Read(string file)
        {
            if (!File.Exists(file)) return;
            foreach (string line in File.ReadAllLines(file))
            {
                string[] parts = line.Split('\t');
                if (parts[1] == "int") values[parts[0]] = int.Parse(parts[2], CultureInfo.InvariantCulture);
                else values[parts[0]] = float.Parse(parts[2], CultureInfo.InvariantCulture);
            }
        }

        internal static void Write(string file)
        {
            File.WriteAllLines(file, values.Select(pair => pair.Key + "\t" + (pair.Value is int ? "int" : "float") + "\t"
                + Convert.ToString(pair.Value, CultureInfo.InvariantCulture)));
        }
    }

    public static class Resources
    {
        /// <summary>
        /// Reads Resources/path beside the build: a .wav gives an AudioClip, a .png a Sprite, each
        /// named after the file. A missing file or another type gives null.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            Object asset = File.Exists(file + ".wav") ? new AudioClip() : File.Exists(file + ".png") ? new Sprite() : (Object)null;
            if (asset == null || !type.IsInstanceOfType(asset)) return null;
            asset.name = Path.GetFileName(path);
            return asset;
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            string line = message?.ToString() ?? "Null";
            EngineHost.Log.Add(line);
            Console.WriteLine(line);
        }
    }

    public static class Random
    {
        internal static System.Random generator = new System.Random(0);

        /// <summary>
        /// The upper bound is excluded.
        /// </summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : generator.Next(min, max);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int resumeFrame;
        internal float resumeAt;
        internal bool atEndOfFrame;
        internal Coroutine waitFor;
        internal bool done;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }
}
