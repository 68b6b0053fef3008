using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// An effect as designers set it up: the holder prefab that carries it onto its targets.
    /// </summary>
    public class EffectDef : ScriptableObject
    {
        [SerializeField] public EffectDistributor targetedEffect;

        /// <summary>
        /// The holder prefab to put on each target.
        /// </summary>
        public virtual EffectDistributor GetTargetedEffect()
        {
            return targetedEffect;
        }
    }
}
