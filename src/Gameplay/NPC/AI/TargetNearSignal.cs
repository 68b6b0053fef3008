using SYSALIN.Space;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Tells a behaviour that an object has come near.
    /// </summary>
    [System.Serializable]
    public class TargetNearSignal : BaseSignal
    {
        public OrbitObject Target;

        public TargetNearSignal(OrbitObject target)
        {
            Target = target;
        }

        public override ESignalID GetSignalID()
        {
            return ESignalID.TargetNear;
        }
    }
}
