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
