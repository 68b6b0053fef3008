namespace SYSALIN.Space
{
    public partial class OrbitObject
    {
        /// <summary>
        /// Where the object is.
        /// </summary>
        public ObjectLocation Location => new ObjectLocation(transform);
    }
}
