namespace Gameplay.Utilities
{
    using System.Collections.Generic;

    public partial class StatTagCollection
    {
        /// <summary>
        /// The holders whose values this collection keeps, each under the tag naming that value.
        /// </summary>
        public Dictionary<ModifiableStatTag, IStatCollectionHolder> TaggedHolders = new Dictionary<ModifiableStatTag, IStatCollectionHolder>();

        /// <summary>
        /// Keeps the holder under the tag, replacing whatever was kept there before.
        /// </summary>
        public void AddOrReplace(ModifiableStatTag tag, IStatCollectionHolder holder)
        {
            TaggedHolders[tag] = holder;
        }
    }
}
