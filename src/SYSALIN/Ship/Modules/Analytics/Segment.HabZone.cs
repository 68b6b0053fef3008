namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The habitable zone a segment lies in.
    /// </summary>
    public partial class Segment
    {
        public HabZoneRef HabZoneRef = new HabZoneRef();
    }
}
