namespace SYSALIN.Ship.Object
{
    /// <summary>
    /// How an amount is applied to a character attribute; its name is the attribute's name.
    /// </summary>
    public enum AttributeApplyType
    {
        Bool,
        Health,
        Oxygen
    }
}
