using System.Collections.Generic;

namespace Gameplay.Utilities
{
    public partial class StatCollection
    {
        private readonly Dictionary<ModifierSourceTag, List<StatTagCollection>> _taggedChildren = new Dictionary<ModifierSourceTag, List<StatTagCollection>>();

        /// <summary>
        /// Lets this collection's modifiers reach the target, filed under the tag: the target
        /// becomes a child of this collection (once).
        /// </summary>
        public void Apply(StatTagCollection target, ModifierSourceTag tag)
        {
            if (target == null || !(this is StatTagCollection self))
            {
                return;
            }
            if (!_taggedChildren.TryGetValue(tag, out var list))
            {
                list = new List<StatTagCollection>();
                _taggedChildren[tag] = list;
            }
            if (!list.Contains(target))
            {
                list.Add(target);
            }
            if (!ChildCollections.Contains(target))
            {
                self.RegisterChildCollection(target);
            }
        }

        /// <summary>
        /// Takes back everything applied under the tag: those children leave this collection.
        /// </summary>
        public void RemoveSource(ModifierSourceTag tag)
        {
            if (!_taggedChildren.TryGetValue(tag, out var list))
            {
                return;
            }
            _taggedChildren.Remove(tag);
            if (this is StatTagCollection self)
            {
                foreach (var child in list)
                {
                    if (ChildCollections.Contains(child))
                    {
                        self.UnregisterChildCollection(child);
                    }
                }
            }
        }
    }
}
