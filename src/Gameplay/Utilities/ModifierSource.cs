namespace Gameplay.Utilities
{
    /// <summary>
    /// A source of its own for a set of modifiers that no object owns, so they can be removed
    /// together by this handle.
    /// </summary>
    public class ModifierSource : IModifierSource
    {
    }
}
