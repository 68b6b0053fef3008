namespace SYSALIN.Space
{
    /// <summary>
    /// The kind of entity an object is, by its asset guid.
    /// </summary>
    public class CsEntityType
    {
        public GUIDUnion Guid;
    }
}
