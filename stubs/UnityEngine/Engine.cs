// Stands in for the Unity engine: frame time set by the host, the error log on stderr,
// PlayerPrefs kept in memory, and the program's own folder as the data path.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public static class Time {
        public static float deltaTime { get; set; }
    }

    public static class Application {
        public static string persistentDataPath {
            get {
                return AppContext.BaseDirectory;
            }
        }
    }

    public static class Debug {
        public static void LogError(object message) {
            Console.Error.WriteLine(message);
        }
    }

    public static class PlayerPrefs {
        private static Dictionary<string, int> m_ints = new Dictionary<string, int>();

        public static void SetInt(string key, int value) {
            m_ints[key] = value;
        }

        public static int GetInt(string key) {
            int value;
            m_ints.TryGetValue(key, out value);
            return value;
        }

        public static bool HasKey(string key) {
            return m_ints.ContainsKey(key);
        }

        public static void Save() {
        }
    }
}
