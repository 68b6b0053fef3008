using SYSALIN.Space;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Tells a behaviour that its NPC has been attacked, and by whom.
    /// </summary>
    [System.Serializable]
    public class OnAttackSignal : BaseSignal
    {
        public OrbitObject Attacker;

        public OnAttackSignal(OrbitObject attacker)
        {
            Attacker = attacker;
        }

        public override ESignalID GetSignalID()
        {
            return ESignalID.OnAttack;
        }
    }
}
