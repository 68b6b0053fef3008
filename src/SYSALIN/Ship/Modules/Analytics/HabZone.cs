namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// A habitable zone of the map, as analytics name it.
    /// </summary>
    public class HabZone
    {
        public string Zone_Name;
    }
}
