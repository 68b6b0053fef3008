using UnityEngine;

namespace Gameplay.Mutators
{
    /// <summary>
    /// The definition of a mutator as players see it: its name and its description.
    /// </summary>
    [CreateAssetMenu(menuName = "SYSALIN/Mutators/MutatorData")]
    public class MutatorData : ScriptableObject
    {
        public string Name;
        public string ContextInfoDescription;

        /// <summary>
        /// The mutator's icon, and the one shown while it is locked.
        /// </summary>
        public Sprite Icon;
        public Sprite LockIcon;
    }
}
