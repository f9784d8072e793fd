// Stands in for the Unity engine: the application, screen, time, log, saved preferences and the device.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.Scripting;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        LinuxPlayer,
        WindowsPlayer,
        OSXPlayer,
        IPhonePlayer,
        Android
    }

    public static class Application
    {
        public static RuntimePlatform platform { get; internal set; }
        public static string loadedLevelName { get; internal set; }

        /// <summary>Destroys the scene's objects and builds the scene again, at the end of the frame.</summary>
        public static void LoadLevel(string name)
        {
            PlayerLoop.PendingLevel = name;
        }

        public static void Quit()
        {
            PlayerPrefs.Save();
            PlayerLoop.Running = false;
        }

        public static void OpenURL(string url)
        {
            // Only prints the address here; Unity opens it in the system's browser or handler.
            Console.WriteLine("OpenURL " + url);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Always 800 in this stub, and height always 480, whatever the window; in Unity both give
        /// the real screen or window size in pixels.
        /// </summary>
        public static int width
        {
            get { return 800; }
        }

        public static int height
        {
            get { return 480; }
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;

        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            // Only prints; Unity makes the device vibrate.
            Console.WriteLine("Handheld.Vibrate");
        }
    }

    public static class SystemInfo
    {
        public static string deviceModel
        {
            // Gives the computer's network name here, not the hardware model string Unity reports.
            get { return Environment.MachineName; }
        }
    }

    public static class RenderSettings
    {
        public static Color ambientLight;
        public static Color fogColor;
        public static float fogDensity;
        public static Material skybox;
    }

    /// <summary>Kept in the file that the environment variable PLAYERPREFS names (PlayerPrefs.txt by default); written by Save and on Quit.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, string> prefs = new Dictionary<string, string>();

        private static string Path
        {
            get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt"; }
        }

        public static int GetInt(string key, int defaultValue)
        {
            string value = Get(key, "i:");
            return value == null ? defaultValue : int.Parse(value, CultureInfo.InvariantCulture);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            string value = Get(key, "f:");
            return value == null ? defaultValue : float.Parse(value, CultureInfo.InvariantCulture);
        }

        public static string GetString(string key, string defaultValue)
        {
            return Get(key, "s:") ?? defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            prefs[key] = "i:" + value.ToString(CultureInfo.InvariantCulture);
        }

        public static void SetFloat(string key, float value)
        {
            prefs[key] = "f:" + value.ToString("R", CultureInfo.InvariantCulture);
        }

        public static void SetString(string key, string value)
        {
            prefs[key] = "s:" + value;
        }

        public static void DeleteKey(string key)
        {
            prefs.Remove(key);
        }

        public static void Save()
        {
            File.WriteAllLines(Path, prefs.Select(p => p.Key + "\t" + p.Value));
        }

        internal static void Load()
        {
            prefs.Clear();
            if (File.Exists(Path))
            {
                foreach (string line in File.ReadAllLines(Path))
                {
                    string[] pair = line.Split('\t');
                    prefs[pair[0]] = pair[1];
                }
            }
        }

        private static string Get(string key, string type)
        {
            string value;
            return prefs.TryGetValue(key, out value) && value.StartsWith(type) ? value.Substring(2) : null;
        }
    }
}
