namespace SYSALIN.Ship
{
    /// <summary>
    /// How the ship log names an object.
    /// </summary>
    public class EnvironmentalObjectLogInfo
    {
        public string LocalizedName;
    }
}
