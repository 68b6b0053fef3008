using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

namespace Gameplay.Utilities
{
    [CreateAssetMenu(fileName = "LevelStatCollection", menuName = "CG/Leveling/LevelStatCollection",
        order = 1)]
    public class LevelStatCollection : ScriptableObject
    {
        /// <summary>
        /// SerializeReference stores each LevelStat with its concrete type; old LevelStats data
        /// still loads.
        /// </summary>
        [FormerlySerializedAs("LevelStats"), SerializeReference]
        public List<LevelStat> PrimaryLevelStats;
        
        /// <summary>
        /// Data saved as ExtendedCollectionLevelStats still loads here.
        /// </summary>
        [FormerlySerializedAs("ExtendedCollectionLevelStats")]
        public List<ExtendedCollectionLevelStat> WeaponLevelStats;
    }
}
