namespace Gameplay.Utilities
{
    /// <summary>
    /// Typed reads of the registered stats.
    /// </summary>
    public partial class StatCollection
    {
        /// <summary>
        /// Holds one looked-up stat so that it can be handed out by reference.
        /// </summary>
        public class StatSlot<T> where T : ModifiablePrimitive
        {
            public T Data;
        }

        /// <summary>
        /// The stat registered under typeId as a T, or a reference to null when none is
        /// registered or it is of another kind.
        /// </summary>
        public ref T GetStatData<T>(int typeId) where T : ModifiablePrimitive
        {
            var slot = new StatSlot<T>();
            if (Stats.TryGetValue(typeId, out var stat))
            {
                slot.Data = stat.Data as T;
            }

            return ref slot.Data;
        }
    }
}
