namespace SYSALIN.Space
{
    /// <summary>
    /// A ship name asset, by its guid.
    /// </summary>
    public class CsShipName
    {
        public GUIDUnion Guid;
        public string Name;
    }
}
