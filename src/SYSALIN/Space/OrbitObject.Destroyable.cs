using System;
using Gameplay.Utilities;
using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// What the object's destroyable parts (DestroyableComponent) ask of it: the object whose
    /// stats and health they take as parent, the spacecraft it came from, its components and the
    /// registration of the parts' stat collections under its own.
    /// </summary>
    public partial class OrbitObject
    {
        /// <summary>
        /// The spacecraft this object belongs to or was launched from; null for a free object.
        /// </summary>
        [NonSerialized] public SpaceCraft sourceSpacecraft;

        /// <summary>
        /// The object's death: its destruction effects play (OnDestroyed among them), then it is
        /// destroyed.
        /// </summary>
        public void DestroyObject()
        {
            this.Destroy(true);
        }

        /// <summary>
        /// The object whose stats and hit points the parts inherit: this object itself.
        /// </summary>
        public OrbitObject parentStars => this;

        /// <summary>
        /// True once this object's stats are registered (HullPoints is in its collection).
        /// </summary>
        public bool IsParentLoaded => statCollection.Stats.ContainsKey((int)Gameplay.StatType.HullPoints);

        /// <summary>
        /// Raised when this object's stats are loaded; the same moment as OnStatsLoaded.
        /// </summary>
        public event Action ParentLoaded
        {
            add => OnStatsLoaded += value;
            remove => OnStatsLoaded -= value;
        }

        /// <summary>
        /// Every component on this object and its children, parts' effects among them.
        /// </summary>
        public Component[] components => GetComponentsInChildren<Component>(true);

        /// <summary>
        /// Puts a part's stat collection under this object's, so the object's modifiers reach it.
        /// </summary>
        public void RegisterStatCollection(StatTagCollection collection)
        {
            if (collection == null || statCollection.ChildCollections.Contains(collection)) return;
            statCollection.RegisterChildCollection(collection);
        }

        public void UnregisterStatCollection(StatTagCollection collection)
        {
            if (collection == null) return;
            statCollection.UnregisterChildCollection(collection);
        }
    }
}
