/*
 * Gives the character's skin slots as six shared SkinKey instances. Each one is a cosmetic
 * unlockable named after its slot. SkinKey overrides neither Equals nor GetHashCode, so keys
 * compare by reference: new SkinKey("ARM") is a different key from ARM, and map lookups must use
 * these fields.
 */
namespace SYSALIN.Client.PlayerData
{
    /// <summary>
    /// The character's skin slots, used as keys of its renderer map.
    /// </summary>
    public static class SkinKeys
    {
        /// <summary>
        /// A named skin slot.
        /// </summary>
        public sealed class SkinKey : IUnlockableDataContainer
        {
            public readonly string Name;

            public SkinKey(string name)
            {
                Name = name;
            }

            public IUnlockableDataContainer.EUnlockCategory Category => IUnlockableDataContainer.EUnlockCategory.Cosmetic;

            /// <summary>
            /// Returns the name exactly as it was passed in, so face prints in lower case as "face"
            /// while ARM prints "ARM".
            /// </summary>
            public override string ToString()
            {
                return Name;
            }
        }

        public static readonly IUnlockableDataContainer ARM = new SkinKey("ARM");
        public static readonly IUnlockableDataContainer CHEST = new SkinKey("CHEST");
        public static readonly IUnlockableDataContainer HELMET_BASE = new SkinKey("HELMET_BASE");
        public static readonly IUnlockableDataContainer HELMET = new SkinKey("HELMET");
        public static readonly IUnlockableDataContainer face = new SkinKey("face");
        public static readonly IUnlockableDataContainer shoulder = new SkinKey("shoulder");
    }
}
