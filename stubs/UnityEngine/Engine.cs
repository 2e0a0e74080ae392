// Stand-in for the rest of the Unity engine that the game's scripts call: PlayerPrefs (kept in a
// file in the working folder), Application, Debug, audio, colliders, Rigidbody, Material and the
// Inspector attributes. Nothing is played or drawn: a clip "plays" for its length of real time and
// prints its name as it starts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        internal static Dictionary<string, object> prefs;

        /// <summary>Read from the file at first use; each line is key, type and value, tab-separated.</summary>
        static Dictionary<string, object> Prefs => prefs ??= File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(l => l.Split('\t'))
                .ToDictionary(p => p[0], p => p[1] == "int" ? int.Parse(p[2]) : (object)p[2])
            : new Dictionary<string, object>();

        public static int GetInt(string key) => Prefs.TryGetValue(key, out object v) && v is int i ? i : 0;

        public static string GetString(string key) => Prefs.TryGetValue(key, out object v) && v is string s ? s : "";

        public static void SetInt(string key, int value) => Prefs[key] = value;

        public static void SetString(string key, string value) => Prefs[key] = value;

        public static bool HasKey(string key) => Prefs.ContainsKey(key);

        public static void DeleteAll() => Prefs.Clear();

        public static void Save() =>
            File.WriteAllLines(FileName, Prefs.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "string") + "\t" + p.Value));
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("[open] " + url);

        /// <summary>Saves PlayerPrefs and asks the host to stop.</summary>
        public static void Quit()
        {
            PlayerPrefs.Save();
            Host.QuitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("[log] " + message);
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        double endsAt;

        public AudioClip clip { get; set; }

        public float volume { get; set; } = 1;

        public bool isPlaying => clip != null && Time.realtime < endsAt - 1e-6;

        /// <summary>Starts the clip and prints its name, unless the listener is paused.</summary>
        public void Play()
        {
            endsAt = Time.realtime + (clip != null ? clip.length : 0);
            if (clip != null && !AudioListener.pause)
            {
                Console.WriteLine("[sound] " + clip.name);
            }
        }

        public void Stop() => endsAt = 0;
    }

    public static class AudioListener
    {
        public static bool pause { get; set; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider { }

    public class SphereCollider : Collider { }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
    }

    public class Material : Object
    {
        public Color color { get; set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
}
