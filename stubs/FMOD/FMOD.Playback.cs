// Stand-in for the FMOD Studio runtime's update (Studio::System::update): on the engine's frame loop, the timelines of the
// playing event instances move on by the real (unscaled) frame time, so that an instance stops at its event's length.
namespace FMOD.Studio
{
    /// <summary>Advances every live event instance once a frame, after the scripts' Update.</summary>
    internal static class Playback
    {
        static Playback()
        {
            UnityEngine.Engine.Updated += Advance;
        }

        /// <summary>Makes sure the frame loop advances the instances (the static constructor subscribes once).</summary>
        internal static void Track()
        {
        }

        private static void Advance()
        {
            int ms = (int)global::System.Math.Round(UnityEngine.Time.unscaledDeltaTime * 1000f);
            foreach (global::System.IntPtr handle in EventInstance.Live.ToArray())
            {
                new EventInstance(handle).Advance(ms);
            }
        }
    }
}
