using SYSALIN.Space;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Tells a behaviour that a hostile object has been detected.
    /// </summary>
    [System.Serializable]
    public class HostileDetectedSignal : BaseSignal
    {
        public OrbitObject Hostile;

        public HostileDetectedSignal(OrbitObject hostile)
        {
            Hostile = hostile;
        }

        public override ESignalID GetSignalID()
        {
            return ESignalID.TargetDetected;
        }
    }
}
