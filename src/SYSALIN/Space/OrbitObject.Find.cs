namespace SYSALIN.Space
{
    public partial class OrbitObject
    {
        /// <summary>
        /// The orbit object with the network id, null when none has it.
        /// </summary>
        public static OrbitObject Find(int networkId) => GetOrbitObject(networkId);
    }
}
