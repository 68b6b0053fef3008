namespace Gameplay.Utilities
{
    /// <summary>
    /// Names a value of an ability that a stat collection holds under a tag, so that mods and
    /// network updates can find it (the ability's Duration).
    /// </summary>
    public enum ModifiableStatTag
    {
        Duration
    }
}
