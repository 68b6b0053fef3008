// Stand-in for Unity UI Toolkit (UnityEngine.UIElements): the pointer id numbering.
namespace UnityEngine.UIElements
{
    /// <summary>
    /// Pointer ids as UI Toolkit numbers them: the mouse first, then touches, then pens.
    /// </summary>
    public static class PointerId
    {
        public const int maxPointers = 32;
        public const int invalidPointerId = -1;
        public const int mousePointerId = 0;
        public const int touchPointerIdBase = 1;
        public const int touchPointerCount = 20;
        public const int penPointerIdBase = touchPointerIdBase + touchPointerCount;
        public const int penPointerCount = 2;
    }
}
