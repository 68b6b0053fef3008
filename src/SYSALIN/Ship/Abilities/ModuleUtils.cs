namespace SYSALIN.Ship.Abilities
{
    /// <summary>
    /// Reads an ability guid made by <see cref="AbstractAbilityState.GetAbilityGuid"/> back into its
    /// parts: the module's view id in the upper bits and the stage index in the lowest 8 bits.
    /// </summary>
    public static class ModuleUtils
    {
        /// <summary>
        /// The module's (view) id held in an ability guid.
        /// </summary>
        public static int GetModuleIdFromAbilityGuid(int abilityGuid) => (abilityGuid >> 8) & 0x7FFFFF;

        /// <summary>
        /// The stage index held in an ability guid.
        /// </summary>
        public static int GetStageIndexFromAbilityGuid(int abilityGuid) => abilityGuid & 0xFF;
    }
}
