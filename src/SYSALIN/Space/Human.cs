namespace SYSALIN.Space
{
    /// <summary>
    /// A crew member aboard a ship.
    /// </summary>
    public class Human
    {
        /// <summary>
        /// The ship the crew member is aboard.
        /// </summary>
        public OrbitObject shipOrbitObject;
    }
}
