using UnityEngine;

namespace Gameplay.CompositeWeapons
{
    /// <summary>
    /// The core item of a weapon part, as the item database lists it; profile upgrades name it to
    /// change the part's stats.
    /// </summary>
    [CreateAssetMenu(menuName = "CG/Composite Weapons/Module Core")]
    public class ModuleCore : ScriptableObject
    {
        public string ItemId;
    }
}
