namespace SYSALIN.Space
{
    public partial class OrbitObject
    {
        /// <summary>
        /// How many players are in or aboard this object; kept by whoever tracks them.
        /// </summary>
        public int Population { get; set; }
    }
}
