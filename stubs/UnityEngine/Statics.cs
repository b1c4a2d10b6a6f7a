// Stand-in for the Unity engine: time, logging, saved preferences, the application, input and the
// other static services that the game's scripts call. Own code written from those calls; nothing is
// played or drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Keys and values kept in a file, so that a later start of the program finds them.</summary>
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store = new Store();
        static string file;

        /// <summary>Reads the store from the file given and writes every change back to it; a missing file is an empty store.</summary>
        public static void Load(string path)
        {
            file = path;
            store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
        }

        public static int GetInt(string key) => GetInt(key, 0);

        public static int GetInt(string key, int defaultValue) => store.Ints.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            store.Strings.Remove(key);
            store.Ints[key] = value;
            Save();
        }

        public static string GetString(string key) => store.Strings.TryGetValue(key, out string value) ? value : string.Empty;

        public static void SetString(string key, string value)
        {
            store.Ints.Remove(key);
            store.Strings[key] = value;
            Save();
        }

        public static bool HasKey(string key) => store.Ints.ContainsKey(key) || store.Strings.ContainsKey(key);

        static void Save()
        {
            if (file != null)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
                File.WriteAllText(file, JsonSerializer.Serialize(store));
            }
        }
    }

    public static class Application
    {
        public static int loadedLevel => 0;

        /// <summary>The scene is built again at the end of the current frame.</summary>
        public static void LoadLevel(int index) => Engine.reloadPending = true;

        public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);
    }

    public static class Input
    {
        /// <summary>Where the touch is on the screen, in pixels; the host sets it.</summary>
        public static Vector3 mousePosition { get; set; }
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
        }
    }

    public static class RenderSettings
    {
        public static Color fogColor { get; set; }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }
}
