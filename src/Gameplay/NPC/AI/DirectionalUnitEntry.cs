using System.Collections.Generic;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// A unit entry that is a step of a spawn path: it follows the entry before it and holds the
    /// units walking it.
    /// </summary>
    [System.Serializable]
    public class DirectionalUnitEntry : UnitEntry
    {
        /// <summary>
        /// The entry before this step; the start of the path when null.
        /// </summary>
        [UnityEngine.SerializeReference]
        public UnitEntry previous;

        [System.NonSerialized]
        public List<VirtualPathingUnit> VirtualPathingUnits = new List<VirtualPathingUnit>();
    }
}
