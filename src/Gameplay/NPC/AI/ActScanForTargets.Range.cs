using SYSALIN.Space;

namespace Gameplay.NPC.AI
{
    public partial class ActScanForTargets
    {
        /// <summary>
        /// The object the scan is centred on: the NPC's own orbit object.
        /// </summary>
        public OrbitObject Anchor => ai != null ? ai.OrbitObject : null;

        /// <summary>
        /// How far the scan reaches: the attention data's passive scan radius, 0 without one.
        /// </summary>
        public float DefaultDetectionRange => attentionData != null && attentionData.PassiveScanRadius != null ? (float)attentionData.PassiveScanRadius : 0f;

        /// <summary>
        /// Runs one scan step; true while a target switch is pending (the scan is not done).
        /// </summary>
        public bool ExecuteBehaviour()
        {
            Tick();
            return !IsDone();
        }
    }
}
