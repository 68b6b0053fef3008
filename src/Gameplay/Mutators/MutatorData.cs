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
    }
}
