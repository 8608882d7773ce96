// Stands in for the Unity engine (UnityEngine.RemoteSettings): a plain replacement that lets the project's code run outside Unity.
// There is no settings server: no value ever arrives, so every getter returns its default, and ForceUpdate
// completes in the next frame without a server answer (wasUpdatedFromServer false, response code 0).
using System;

namespace UnityEngine
{
    public static class RemoteSettings
    {
        public delegate void UpdatedEventHandler();

        public static event UpdatedEventHandler Updated;
        public static event Action BeforeFetchFromServer;
        public static event Action<bool, bool, int> Completed;

        public static void ForceUpdate()
        {
            BeforeFetchFromServer?.Invoke();
            new AsyncOperation(() => true).completed += _ => Completed?.Invoke(false, false, 0);
        }

        public static bool WasLastUpdatedFromServer() => false;

        public static int GetInt(string key, int defaultValue) => defaultValue;
        public static long GetLong(string key, long defaultValue) => defaultValue;
        public static float GetFloat(string key, float defaultValue) => defaultValue;
        public static string GetString(string key, string defaultValue) => defaultValue;
        public static bool GetBool(string key, bool defaultValue) => defaultValue;
        public static bool HasKey(string key) => false;
        public static int GetCount() => 0;
        public static string[] GetKeys() => new string[0];
    }
}
