using FMOD.Studio;

namespace Gameplay.TacticalTargeting
{
    public partial class TacticalScan
    {
        /// <summary>
        /// Drops the running scan: no target, no finish time, and the scan loop sound stopped.
        /// </summary>
        public void Reset()
        {
            scanning = false;
            scanTarget = null;
            scanFinishTime = 0;
            StopScanLoopAudio();
        }

        /// <summary>
        /// Backs out of scanning (the back button's step): the scan is dropped and the ability stops.
        /// </summary>
        public void PerformBack()
        {
            StopScan();
        }

        /// <summary>
        /// Stops and releases the scan loop sound, when one plays.
        /// </summary>
        public void StopScanLoopAudio()
        {
            if (loop.isValid())
            {
                loop.stop(STOP_MODE.ALLOWFADEOUT);
                loop.release();
            }
            loop = default;
        }
    }
}
