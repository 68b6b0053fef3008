namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// A part of the map the ship can be in, named by its subzone.
    /// </summary>
    public partial class Segment
    {
        public string Name;
        public string Subzone;
    }
}
