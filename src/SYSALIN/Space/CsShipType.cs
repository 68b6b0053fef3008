namespace SYSALIN.Space
{
    /// <summary>
    /// A ship type asset, by its guid.
    /// </summary>
    public class CsShipType
    {
        public GUIDUnion Guid;
    }
}
