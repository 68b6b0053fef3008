using System.Runtime.CompilerServices;
using SYSALIN.Space;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Base for attack behaviours; each one has to report the target it attacks.
    /// </summary>
    [System.Serializable]
    public abstract class BehAttack : BaseBehaviour
    {
        public abstract OrbitObject Target { get; }

        /// <summary>
        /// The orders an attack behaviour carries out: attack a target, or move on it engaging.
        /// </summary>
        public static bool IsAttackCommand(BaseCommand command)
        {
            return command is CommandAttack || command is CommandAggressiveMove;
        }

        public override NPCState State
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default;
            }
        }
    }
}
