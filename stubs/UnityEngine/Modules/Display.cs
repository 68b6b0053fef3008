// Stand-in for the Unity engine's displays (UnityEngine.CoreModule): one display of the screen's size.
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
}
