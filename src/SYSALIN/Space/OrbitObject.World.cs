namespace SYSALIN.Space
{
    public partial class OrbitObject
    {
        /// <summary>
        /// The world the object is in: its sector.
        /// </summary>
        public GameSessionSector world => Sector;
    }
}
