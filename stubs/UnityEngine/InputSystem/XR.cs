// Stand-in for the Input System package (UnityEngine.InputSystem.XR): XR device types; none is attached.
namespace UnityEngine.InputSystem.XR
{
    /// <summary>A head-mounted display.</summary>
    public class XRHMD : InputDevice
    {
    }

    /// <summary>A tracked XR controller.</summary>
    public class XRController : InputDevice
    {
        public static XRController leftHand { get; set; }
        public static XRController rightHand { get; set; }
    }
}
