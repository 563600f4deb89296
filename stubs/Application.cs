// Stand-in for the Unity engine: the application, the log and PlayerPrefs, kept in PlayerPrefs.txt in the working directory.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        public static void OpenURL(string url)
        {
            // Only logs the address, where Unity opens it in the system browser.
            Debug.Log("Open URL: " + url);
        }

        public static void LoadLevel(string name)
        {
            // Loads at once outside a frame, and otherwise at the frame's end; Unity completes the
            // load in the next frame.
            Engine.LoadLevel(name);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Log.Add(message.ToString());
        }
    }

    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.txt";

        public static int GetInt(string key, int defaultValue)
        {
            return Read().TryGetValue(key, out string value) ? int.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue)
        {
            return Read().TryGetValue(key, out string value) ? float.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Write(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static void SetFloat(string key, float value)
        {
            Write(key, value.ToString(CultureInfo.InvariantCulture));
        }

        private static Dictionary<string, string> Read()
        {
            if (!File.Exists(FileName))
            {
                return new Dictionary<string, string>();
            }
            return File.ReadAllLines(FileName).Select(line => line.Split('=', 2)).ToDictionary(pair => pair[0], pair => pair[1]);
        }

        private static void Write(string key, string value)
        {
            Dictionary<string, string> prefs = Read();
            prefs[key] = value;
            File.WriteAllLines(FileName, prefs.Select(pair => pair.Key + "=" + pair.Value));
        }
    }
}
