// Stand-in for the Unity engine (UnityEngine.Screen, Cursor, SystemInfo, PlayerPrefs, GUIUtility, Hash128, ISerializationCallbackReceiver): a headless machine; preferences kept in memory.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>Full-screen modes.</summary>
    public enum FullScreenMode
    {
        ExclusiveFullScreen = 0,
        FullScreenWindow = 1,
        MaximizedWindow = 2,
        Windowed = 3
    }

    /// <summary>Screen orientation.</summary>
    public enum ScreenOrientation
    {
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        LandscapeRight = 4,
        AutoRotation = 5,
        Landscape = 3
    }

    /// <summary>A refresh rate as a ratio.</summary>
    [Serializable]
    public struct RefreshRate : IEquatable<RefreshRate>, IComparable<RefreshRate>
    {
        public uint numerator;
        public uint denominator;

        public double value => denominator == 0 ? 0.0 : (double)numerator / denominator;

        public bool Equals(RefreshRate other) { return value == other.value; }
        public int CompareTo(RefreshRate other) { return value.CompareTo(other.value); }
        public override string ToString() { return value.ToString(CultureInfo.InvariantCulture); }
    }

    /// <summary>A screen resolution.</summary>
    [Serializable]
    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public RefreshRate refreshRateRatio { get; set; }

        [Obsolete("Resolution.refreshRate is obsolete. Use refreshRateRatio instead.")]
        public int refreshRate
        {
            get { return (int)Math.Round(refreshRateRatio.value); }
            set { refreshRateRatio = new RefreshRate { numerator = (uint)value, denominator = 1 }; }
        }

        public override string ToString()
        {
            return width + " x " + height + " @ " + refreshRateRatio + "Hz";
        }
    }

    /// <summary>A connected display.</summary>
    public struct DisplayInfo : IEquatable<DisplayInfo>
    {
        public ulong handle;
        public int width;
        public int height;
        public RefreshRate refreshRate;
        public RectInt workArea;
        public string name;

        public bool Equals(DisplayInfo other) { return handle == other.handle && width == other.width && height == other.height && name == other.name; }
    }

    /// <summary>The screen: one 1920x1080 display at 60 Hz unless set.</summary>
    public static class Screen
    {
        private static readonly RefreshRate s_Rate = new RefreshRate { numerator = 60, denominator = 1 };

        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static float dpi => 96f;
        public static bool fullScreen { get; set; } = true;
        public static FullScreenMode fullScreenMode { get; set; } = FullScreenMode.FullScreenWindow;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static int sleepTimeout { get; set; }
        public static Rect safeArea => new Rect(0f, 0f, width, height);
        public static Resolution currentResolution => new Resolution { width = width, height = height, refreshRateRatio = s_Rate };
        public static Resolution[] resolutions => new[] { currentResolution };
        public static DisplayInfo mainWindowDisplayInfo => MainDisplay();
        public static Vector2Int mainWindowPosition => Vector2Int.zero;

        private static DisplayInfo MainDisplay()
        {
            return new DisplayInfo { handle = 1, width = 1920, height = 1080, refreshRate = s_Rate, workArea = new RectInt(0, 0, 1920, 1080), name = "Display 1" };
        }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            SetResolution(width, height, fullscreen ? FullScreenMode.FullScreenWindow : FullScreenMode.Windowed);
        }

        public static void SetResolution(int width, int height, FullScreenMode fullscreenMode)
        {
            // The new size shows in width, height, safeArea and currentResolution at once; in
            // Unity the resolution switch only takes effect when the current frame has finished.
            Screen.width = width;
            Screen.height = height;
            fullScreenMode = fullscreenMode;
            fullScreen = fullscreenMode != FullScreenMode.Windowed;
        }

        public static void SetResolution(int width, int height, FullScreenMode fullscreenMode, RefreshRate preferredRefreshRate)
        {
            // The preferred refresh rate is ignored, and the reported rate always stays at 60 Hz.
            SetResolution(width, height, fullscreenMode);
        }

        public static void SetResolution(int width, int height, FullScreenMode fullscreenMode, int preferredRefreshRate)
        {
            // The int refresh rate is dropped the same way, so currentResolution keeps reporting
            // 60 Hz.
            SetResolution(width, height, fullscreenMode);
        }

        public static void GetDisplayLayout(List<DisplayInfo> displayLayout)
        {
            displayLayout.Clear();
            displayLayout.Add(MainDisplay());
        }
    }

    /// <summary>How the cursor is locked.</summary>
    public enum CursorLockMode
    {
        None = 0,
        Locked = 1,
        Confined = 2
    }

    /// <summary>Cursor image mode.</summary>
    public enum CursorMode
    {
        Auto = 0,
        ForceSoftware = 1
    }

    /// <summary>The mouse cursor: visibility and lock state kept.</summary>
    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; } = CursorLockMode.None;
    }

    /// <summary>Operating system family.</summary>
    public enum OperatingSystemFamily
    {
        Other = 0,
        MacOSX = 1,
        Windows = 2,
        Linux = 3
    }

    /// <summary>Kind of device.</summary>
    public enum DeviceType
    {
        Unknown = 0,
        Handheld = 1,
        Console = 2,
        Desktop = 3
    }

    /// <summary>The machine, as a headless Linux desktop.</summary>
    public static class SystemInfo
    {
        public const string unsupportedIdentifier = "n/a";

        public static OperatingSystemFamily operatingSystemFamily => OperatingSystemFamily.Linux;
        public static string operatingSystem => Environment.OSVersion.ToString();
        public static string deviceModel => "PC";
        public static string deviceName => Environment.MachineName;
        public static string deviceUniqueIdentifier => "00000000000000000000000000000000";
        public static DeviceType deviceType => DeviceType.Desktop;
        public static int processorCount => Environment.ProcessorCount;
        public static string processorType => "CPU";
        public static int processorFrequency => 0;
        public static int systemMemorySize => 8192;
        public static int graphicsMemorySize => 0;
        public static string graphicsDeviceName => "Null Device";
        public static string graphicsDeviceVendor => string.Empty;
        public static string graphicsDeviceVersion => "NULL 1.0";
        public static int graphicsShaderLevel => 50;
        public static bool supportsComputeShaders => false;
        public static bool supportsInstancing => false;
        public static int maxTextureSize => 16384;
        public static bool supportsAsyncGPUReadback => false;

        /// <summary>The uncompressed formats; no block-compressed ones without a GPU.</summary>
        public static bool SupportsTextureFormat(TextureFormat format)
        {
            return format < TextureFormat.DXT1 || (format >= TextureFormat.RGBA4444 && format <= TextureFormat.RGBAFloat) || format == TextureFormat.R8 || format == TextureFormat.RG16;
        }
    }

    /// <summary>Player preferences, kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();

        public static void SetInt(string key, int value) { s_Values[key] = value; }
        public static void SetFloat(string key, float value) { s_Values[key] = value; }
        public static void SetString(string key, string value) { s_Values[key] = value ?? string.Empty; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return s_Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return s_Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key) { return GetString(key, string.Empty); }
        public static string GetString(string key, string defaultValue) { return s_Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static bool HasKey(string key) { return s_Values.ContainsKey(key); }
        public static void DeleteKey(string key) { s_Values.Remove(key); }
        public static void DeleteAll() { s_Values.Clear(); }
        /// <summary>
        /// Save does nothing because values live only in memory for the run; Unity writes the
        /// preferences to persistent storage, while here nothing survives a restart.
        /// </summary>
        public static void Save() { }
    }

    /// <summary>Immediate-mode GUI utilities: the clipboard is kept in memory.</summary>
    public class GUIUtility
    {
        /// <summary>
        /// The clipboard text is kept in this property only, while Unity reads and writes the
        /// operating system clipboard.
        /// </summary>
        public static string systemCopyBuffer { get; set; } = string.Empty;
        public static int hotControl { get; set; }
        public static int keyboardControl { get; set; }
    }

    /// <summary>Receives callbacks before serialization and after deserialization.</summary>
    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();
        void OnAfterDeserialize();
    }

    /// <summary>A 128-bit hash.</summary>
    [Serializable]
    public struct Hash128 : IComparable<Hash128>, IEquatable<Hash128>
    {
        [SerializeField] private ulong u64_0;
        [SerializeField] private ulong u64_1;

        public Hash128(ulong u64_0, ulong u64_1)
        {
            this.u64_0 = u64_0;
            this.u64_1 = u64_1;
        }

        public Hash128(uint u32_0, uint u32_1, uint u32_2, uint u32_3)
        {
            u64_0 = ((ulong)u32_1 << 32) | u32_0;
            u64_1 = ((ulong)u32_3 << 32) | u32_2;
        }

        public bool isValid => u64_0 != 0 || u64_1 != 0;

        /// <summary>
        /// Compute and Append run each value through the stub's own Mix, one call per char or per
        /// 32-bit value, rather than Unity's SpookyHash, so hashes and ToString output differ from
        /// what Unity produces for the same input.
        /// </summary>
        public static Hash128 Compute(string data)
        {
            Hash128 h = new Hash128();
            h.Append(data);
            return h;
        }

        public static Hash128 Compute(int data)
        {
            Hash128 h = new Hash128();
            h.Append(data);
            return h;
        }

        public static Hash128 Compute(float data)
        {
            Hash128 h = new Hash128();
            h.Append(data);
            return h;
        }

        public void Append(string data)
        {
            foreach (char c in data ?? string.Empty)
            {
                Mix(c);
            }
        }

        public void Append(int data)
        {
            Mix((ulong)(uint)data);
        }

        public void Append(float data)
        {
            Mix((ulong)(uint)BitConverter.ToInt32(BitConverter.GetBytes(data), 0));
        }

        private void Mix(ulong v)
        {
            unchecked
            {
                u64_0 = (u64_0 ^ v) * 0x100000001B3UL + 0x9E3779B97F4A7C15UL;
                u64_1 = (u64_1 ^ (v + u64_0)) * 0xC2B2AE3D27D4EB4FUL + 0x165667B19E3779F9UL;
                u64_0 ^= u64_1 >> 29;
            }
        }

        public static Hash128 Parse(string hashString)
        {
            hashString = (hashString ?? string.Empty).PadRight(32, '0');
            ulong a = ulong.Parse(hashString.Substring(0, 16), NumberStyles.HexNumber);
            ulong b = ulong.Parse(hashString.Substring(16, 16), NumberStyles.HexNumber);
            return new Hash128(a, b);
        }

        public override string ToString()
        {
            return u64_0.ToString("x16") + u64_1.ToString("x16");
        }

        public int CompareTo(Hash128 rhs)
        {
            int c = u64_0.CompareTo(rhs.u64_0);
            return c != 0 ? c : u64_1.CompareTo(rhs.u64_1);
        }

        public bool Equals(Hash128 obj) { return u64_0 == obj.u64_0 && u64_1 == obj.u64_1; }
        public override bool Equals(object obj) { return obj is Hash128 h && Equals(h); }
        public override int GetHashCode() { return u64_0.GetHashCode() ^ u64_1.GetHashCode(); }
        public static bool operator ==(Hash128 a, Hash128 b) { return a.Equals(b); }
        public static bool operator !=(Hash128 a, Hash128 b) { return !a.Equals(b); }
        public static bool operator <(Hash128 x, Hash128 y) { return x.CompareTo(y) < 0; }
        public static bool operator >(Hash128 x, Hash128 y) { return x.CompareTo(y) > 0; }
    }
}

namespace UnityEngine.Device
{
    /// <summary>The device's system information; in a player the same as UnityEngine.SystemInfo.</summary>
    public static class SystemInfo
    {
        public static OperatingSystemFamily operatingSystemFamily => UnityEngine.SystemInfo.operatingSystemFamily;
    }
}
