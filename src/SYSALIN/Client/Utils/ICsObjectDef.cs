namespace SYSALIN.Client.Utils
{
    /// <summary>
    /// An object definition that says which component type its objects are, so references can
    /// match it by type.
    /// </summary>
    public interface ICsObjectDef
    {
        System.Type Type { get; }
    }
}
