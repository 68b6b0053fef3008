using Gameplay.Power;
using UnityEngine;

namespace Gameplay.Mutators
{
    /// <summary>
    /// Data of a mutator that swaps in a power core; the core's own icon and text describe it.
    /// </summary>
    [CreateAssetMenu(menuName = "SYSALIN/Mutators/PowerCoreMutatorData")]
    public class PowerCoreMutatorData : MutatorData
    {
        [SerializeField] public PowerCoreModule Module;
    }
}
