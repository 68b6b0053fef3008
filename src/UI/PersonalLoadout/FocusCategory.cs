namespace UI.PersonalLoadout
{
    /// <summary>
    /// What the personal loadout terminal closes up on.
    /// </summary>
    public enum FocusCategory
    {
        NONE,
        CHARACTER_CUSTOMIZATION,
    }
}
