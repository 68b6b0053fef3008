namespace Gameplay.Utilities
{
    /// <summary>
    /// Whatever applies stat modifiers (a module, an enhancement, a mod, a condition): the
    /// modifiers keep it as their source, so everything one source applied can be enabled,
    /// disabled or removed together.
    /// </summary>
    public interface IModifierSource
    {
    }
}
