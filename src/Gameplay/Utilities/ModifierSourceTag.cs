namespace Gameplay.Utilities
{
    /// <summary>
    /// Where a stat collection's inherited modifiers come from, so they can be taken away
    /// together: Parent is the object a part belongs to.
    /// </summary>
    public enum ModifierSourceTag
    {
        Parent
    }
}
