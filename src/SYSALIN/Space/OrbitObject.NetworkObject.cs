namespace SYSALIN.Space
{
    public partial class OrbitObject
    {
        /// <summary>
        /// The object's network identity (the same as obj).
        /// </summary>
        public NetworkObject networkObject => obj;
    }
}
