using FMODUnity;

namespace SYSALIN.UI
{
    /// <summary>
    /// The interface's lasting sounds.
    /// </summary>
    public static class SoundManager
    {
        public static readonly DockPulse DockPulse = new DockPulse(EventReference.Find("event:/UI/DockPulse"));
    }
}
