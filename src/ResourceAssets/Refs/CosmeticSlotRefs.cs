namespace ResourceAssets
{
    /// <summary>
    /// A reference to a worn cosmetic stands for its slot's cosmetics (an NPC's renderer map keys
    /// its renderers by the refs it wears): each is a container of the cosmetic category.
    /// </summary>
    public partial class HelmetCosmeticRef : IUnlockableDataContainer
    {
        public IUnlockableDataContainer.EUnlockCategory Category => IUnlockableDataContainer.EUnlockCategory.Cosmetic;
    }

    public partial class ShoulderCosmeticRef : IUnlockableDataContainer
    {
        public IUnlockableDataContainer.EUnlockCategory Category => IUnlockableDataContainer.EUnlockCategory.Cosmetic;
    }

    public partial class ChestCosmeticRef : IUnlockableDataContainer
    {
        public IUnlockableDataContainer.EUnlockCategory Category => IUnlockableDataContainer.EUnlockCategory.Cosmetic;
    }

    public partial class SuitCosmeticRef : IUnlockableDataContainer
    {
        public IUnlockableDataContainer.EUnlockCategory Category => IUnlockableDataContainer.EUnlockCategory.Cosmetic;
    }

    public partial class ColorSchemeCosmeticRef
    {
        /// <summary>
        /// The colour scheme a preset ref names: its own asset (null while it names none).
        /// </summary>
        public ColorSchemeCosmetic GetDefault() => Asset;
    }

    public partial class ArmorPatternCosmeticRef
    {
        /// <summary>
        /// The armour pattern a preset ref names: its own asset (null while it names none).
        /// </summary>
        public ArmorPatternCosmetic GetDefault() => Asset;
    }
}
