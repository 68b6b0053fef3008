// Stand-in for the Unity engine's displays and system information (UnityEngine.CoreModule): one display of the screen's size; the system reports a generic desktop with no GPU features beyond the basics.
using System;

namespace UnityEngine
{
    /// <summary>A monitor; the stand-in has one, the size of the Screen.</summary>
    public class Display
    {
        public static Display main { get; } = new Display();
        public static Display[] displays { get; set; } = { main };
        public static event Action<Display[]> onDisplaysUpdated;
        public bool active { get; private set; } = true;
        public int renderingWidth => Screen.width;
        public int renderingHeight => Screen.height;
        public int systemWidth => Screen.width;
        public int systemHeight => Screen.height;
        public void Activate() => active = true;
        public void Activate(int width, int height, int refreshRate) => active = true;
        public void SetRenderingResolution(int w, int h) { }
        public static Vector3 RelativeMouseAt(Vector3 inputMouseCoordinates) => inputMouseCoordinates;
    }

    public enum OperatingSystemFamily { Other = 0, MacOSX = 1, Windows = 2, Linux = 3 }
    public enum DeviceType { Unknown = 0, Handheld = 1, Console = 2, Desktop = 3 }

    /// <summary>What the machine reports: the host's OS family and processor count, a generic device and graphics device.</summary>
    public static class SystemInfo
    {
        public const string unsupportedIdentifier = "n/a";

        public static OperatingSystemFamily operatingSystemFamily
        {
            get
            {
                if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Windows)) return OperatingSystemFamily.Windows;
                if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.OSX)) return OperatingSystemFamily.MacOSX;
                if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Linux)) return OperatingSystemFamily.Linux;
                return OperatingSystemFamily.Other;
            }
        }

        public static string operatingSystem => System.Runtime.InteropServices.RuntimeInformation.OSDescription;
        public static string deviceModel => "PC";
        public static string deviceName => Environment.MachineName;
        public static string deviceUniqueIdentifier => unsupportedIdentifier;
        public static DeviceType deviceType => DeviceType.Desktop;
        public static int processorCount => Environment.ProcessorCount;
        public static string processorType => unsupportedIdentifier;
        public static int systemMemorySize => 0;
        public static int graphicsMemorySize => 0;
        public static string graphicsDeviceName => "Null Device";
        public static string graphicsDeviceVendor => unsupportedIdentifier;
        public static string graphicsDeviceVersion => "NULL 1.0";
        public static int graphicsShaderLevel => 50;
        public static bool supportsComputeShaders => false;
        public static bool supportsInstancing => false;
        public static bool supportsAsyncGPUReadback => false;
        public static int maxTextureSize => 16384;
        public static bool SupportsTextureFormat(TextureFormat format) => format == TextureFormat.RGBA32 || format == TextureFormat.ARGB32 || format == TextureFormat.RGB24 || format == TextureFormat.Alpha8;
        public static bool SupportsRenderTextureFormat(RenderTextureFormat format) => format == RenderTextureFormat.ARGB32 || format == RenderTextureFormat.Default;
    }
}
