namespace SYSALIN.Space
{
    public partial class OrbitObject
    {
        /// <summary>
        /// The layer mask of the object's own layer.
        /// </summary>
        public int GetMask()
        {
            return 1 << gameObject.layer;
        }
    }
}
