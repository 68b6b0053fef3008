namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// Kinds of raw element a module stores.
    /// </summary>
    public enum ElementType
    {
        Metals
    }
}
