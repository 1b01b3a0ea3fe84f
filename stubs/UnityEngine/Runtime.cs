// Stand-in for the engine: game time, random numbers, keys, the log, saved preferences and scene loading by name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
        internal static float fixedDeltaTime = 0.02f;
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>From min up to, not including, max.</summary>
        public static int Range(int min, int max) => random.Next(min, max);

        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        /// <summary>True while the host holds the key down (Engine.keysHeld).</summary>
        public static bool GetKey(KeyCode key) => Engine.keysHeld.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        /// <summary>Nothing is drawn here.</summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }
    }

    /// <summary>Kept in the file that PLAYERPREFS_FILE names, else PlayerPrefs.txt in the working folder.</summary>
    public static class PlayerPrefs
    {
        private static string Path => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt";

        private static Dictionary<string, int> Load()
        {
            return File.Exists(Path) ? File.ReadAllLines(Path).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1])) : new Dictionary<string, int>();
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Load().TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Load();
            prefs[key] = value;
            File.WriteAllLines(Path, prefs.Select(pair => pair.Key + "=" + pair.Value));
        }
    }

    public static class Application
    {
        public static void LoadLevel(string name)
        {
            SceneManagement.SceneManager.LoadScene(name);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene the host registered under that name (Engine.RegisterScene).</summary>
        public static void LoadScene(string sceneName)
        {
            Engine.LoadScene(sceneName);
        }
    }
}
