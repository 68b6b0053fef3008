namespace SYSALIN.Space
{
    /// <summary>
    /// The pilot of an NPC ship; the debug console's pacify asks it to stop.
    /// </summary>
    public class NPCPilot
    {
        /// <summary>
        /// True once the pilot has been asked to stop.
        /// </summary>
        public bool Stopped { get; private set; }

        public void StopPlease()
        {
            Stopped = true;
        }
    }
}
