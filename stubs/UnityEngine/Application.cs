// Stand-in for the Unity engine (UnityEngine.Application): a player on this machine: playing, not the editor, data folders under the temp folder.
using System;
using System.IO;

namespace UnityEngine
{
    /// <summary>Platform the player runs on.</summary>
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16,
        WebGLPlayer = 17,
        WSAPlayerX86 = 18,
        WSAPlayerX64 = 19,
        WSAPlayerARM = 20,
        PS4 = 25,
        XboxOne = 27,
        tvOS = 31,
        Switch = 32,
        GameCoreXboxSeries = 36,
        GameCoreXboxOne = 37,
        PS5 = 38,
        LinuxServer = 43,
        WindowsServer = 44,
        OSXServer = 45
    }

    /// <summary>Language of the operating system.</summary>
    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
        Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
        Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown,
        Hungarian = 18
    }

    /// <summary>Internet reachability.</summary>
    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    /// <summary>Kind of stack trace logged.</summary>
    public enum StackTraceLogType
    {
        None,
        ScriptOnly,
        Full
    }

    /// <summary>The running player.</summary>
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        private static string s_DataRoot;

        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;
        public static event Action quitting;
        public static event Action unloading;
        public static event Func<bool> wantsToQuit;
        public static event Action<bool> focusChanged;
        public static event Action lowMemory;

        /// <summary>
        /// These always report a playing, batch-mode Linux player, whatever the host is. Unity
        /// reports the actual platform and run mode.
        /// </summary>
        public static bool isPlaying => true;
        public static bool isEditor => false;
        public static bool isBatchMode => true;
        public static bool isFocused { get; private set; } = true;
        public static bool isMobilePlatform => false;
        public static bool isConsolePlatform => false;
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static string version { get; set; } = "1.0";
        public static string unityVersion => "2022.3.0f1";
        public static string productName { get; set; } = "Game";
        public static string companyName { get; set; } = "Company";
        public static string identifier { get; set; } = "com.company.game";
        public static string buildGUID => "00000000000000000000000000000000";
        public static bool genuine => true;
        public static bool genuineCheckAvailable => false;
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; } = true;
        public static int backgroundLoadingPriority { get; set; }
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.NotReachable;
        public static string absoluteURL => string.Empty;
        public static string consoleLogPath => string.Empty;

        private static string DataRoot
        {
            get
            {
                if (s_DataRoot == null)
                {
                    s_DataRoot = Path.Combine(Path.GetTempPath(), "UnityStandIn");
                }
                return s_DataRoot;
            }
        }

        private static string Folder(string name)
        {
            string path = Path.Combine(DataRoot, name);
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// These folders sit under the system temp folder, and each read creates the folder. Unity
        /// uses platform-specific locations.
        /// </summary>
        public static string persistentDataPath => Folder("PersistentData");
        public static string temporaryCachePath => Folder("Cache");
        public static string dataPath => Folder("Data");
        public static string streamingAssetsPath => Folder(Path.Combine("Data", "StreamingAssets"));

        public static StackTraceLogType GetStackTraceLogType(LogType logType)
        {
            return StackTraceLogType.ScriptOnly;
        }

        /// <summary>
        /// The setting is ignored here, and GetStackTraceLogType always answers ScriptOnly. Unity
        /// keeps a setting per log type.
        /// </summary>
        public static void SetStackTraceLogType(LogType logType, StackTraceLogType stackTraceType)
        {
        }

        /// <summary>Asks wantsToQuit, then raises quitting and tells Engine to stop.</summary>
        public static void Quit()
        {
            Quit(0);
        }

        public static void Quit(int exitCode)
        {
            if (wantsToQuit != null)
            {
                foreach (Func<bool> ask in wantsToQuit.GetInvocationList())
                {
                    if (!ask())
                    {
                        return;
                    }
                }
            }
            Engine.Quit();
            quitting?.Invoke();
        }

        /// <summary>
        /// This does nothing here. Unity opens the address in the system's default handler.
        /// </summary>
        public static void OpenURL(string url)
        {
        }

        /// <summary>
        /// This is always false here. Unity answers true for a scene included in the build.
        /// </summary>
        public static bool CanStreamedLevelBeLoaded(string levelName)
        {
            return false;
        }

        /// <summary>Sets the focus, sends OnApplicationFocus to the scripts and raises focusChanged (for tests).</summary>
        public static void SetFocus(bool focus)
        {
            if (isFocused == focus)
            {
                return;
            }
            isFocused = focus;
            Engine.SendToAll("OnApplicationFocus", focus);
            focusChanged?.Invoke(focus);
        }

        /// <summary>Sends OnApplicationPause to the scripts (for tests).</summary>
        public static void SetPaused(bool paused)
        {
            Engine.SendToAll("OnApplicationPause", paused);
        }

        internal static void RaiseLogMessage(string condition, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(condition, stackTrace, type);
            logMessageReceivedThreaded?.Invoke(condition, stackTrace, type);
        }
    }
}
