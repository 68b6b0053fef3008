namespace Gameplay.Utilities
{
    /// <summary>
    /// Whatever applies stat modifiers (a module, an enhancement, a mod, a condition): the
    /// modifiers keep it as their source, so everything one source applied can be enabled,
    /// disabled or removed together.
    /// </summary>
    public partial interface IModifierSource
    {
        /// <summary>
        /// True for a source at the base of a mod stack, whose mods are refreshed first.
        /// </summary>
        bool IsModStackBase => false;
    }
}
