// Stands in for the Unity engine (Application, Screen, Input): a plain replacement that lets the project's code run outside Unity.
//
// Folders: every path is under the folder named by the environment variable SHERLOCK_UNITY_ROOT
// (default: <local application data>/sherlock-unity, e.g. ~/.local/share/sherlock-unity):
//   Application.dataPath            = <root>/Data, or the folder named by SHERLOCK_UNITY_DATA (the read-only data
//                                     that ships with the game)
//   Application.streamingAssetsPath = <data>/StreamingAssets
//   Resources.Load                  reads <data>/Resources
//   Application.persistentDataPath  = <root>/Persistent   (PlayerPrefs are kept there in PlayerPrefs.json)
//   Application.temporaryCachePath  = <root>/Cache
// The device the game believes it runs on: SHERLOCK_UNITY_PLATFORM (a RuntimePlatform name, default Android).
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hungarian = 18, Icelandic, Indonesian, Italian, Japanese,
        Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak,
        Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional,
        Unknown
    }

    public static class Application
    {
        /// <summary>The root of the stand-in's folders (environment variable SHERLOCK_UNITY_ROOT).</summary>
        internal static string RootPath
        {
            get
            {
                var root = Environment.GetEnvironmentVariable("SHERLOCK_UNITY_ROOT");
                if (string.IsNullOrEmpty(root))
                {
                    root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData,
                        Environment.SpecialFolderOption.Create), "sherlock-unity");
                }
                return Path.GetFullPath(root);
            }
        }

        /// <summary>The read-only data folder (environment variable SHERLOCK_UNITY_DATA, default &lt;root&gt;/Data).</summary>
        private static string DataRootPath
        {
            get
            {
                var data = Environment.GetEnvironmentVariable("SHERLOCK_UNITY_DATA");
                return string.IsNullOrEmpty(data) ? Path.Combine(RootPath, "Data") : Path.GetFullPath(data);
            }
        }

        private static string Folder(string root, params string[] parts)
        {
            var path = Path.Combine(root, Path.Combine(parts));
            Directory.CreateDirectory(path);
            return path;
        }

        public static string dataPath => Folder(DataRootPath);
        public static string streamingAssetsPath => Folder(DataRootPath, "StreamingAssets");
        public static string persistentDataPath => Folder(RootPath, "Persistent");
        public static string temporaryCachePath => Folder(RootPath, "Cache");
        internal static string resourcesPath => Folder(DataRootPath, "Resources");

        /// <summary>The device the game believes it runs on (environment variable SHERLOCK_UNITY_PLATFORM, default Android).</summary>
        public static RuntimePlatform platform
        {
            get
            {
                var name = Environment.GetEnvironmentVariable("SHERLOCK_UNITY_PLATFORM");
                return !string.IsNullOrEmpty(name) && Enum.TryParse(name, true, out RuntimePlatform p) ? p : RuntimePlatform.Android;
            }
        }

        public static string version => "1.0";
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>The language of this machine's UI culture, English when it names none.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                var english = CultureInfo.CurrentUICulture.EnglishName.Split(' ')[0];
                return Enum.TryParse(english, out SystemLanguage language) ? language : SystemLanguage.English;
            }
        }

        /// <summary>Opening a URL is left to the host; the stand-in only logs it.</summary>
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    /// <summary>A fixed 1080x1920 portrait screen.</summary>
    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    /// <summary>No device is attached: no key or button is ever pressed.</summary>
    public static class Input
    {
        public static Vector3 mousePosition => Vector3.zero;
        public static float GetAxis(string axisName) => 0f;
        public static bool GetKey(KeyCode key) => false;
        public static bool GetMouseButton(int button) => false;
        public static bool GetMouseButtonDown(int button) => false;
        public static bool GetMouseButtonUp(int button) => false;
    }

    public enum KeyCode
    {
        LeftShift = 304
    }
}
