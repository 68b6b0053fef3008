namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// A link to a <see cref="HabZone"/>; empty until a zone is set.
    /// </summary>
    public class HabZoneRef
    {
        public HabZone Target;

        public bool IsNotNullRef()
        {
            return Target != null;
        }
    }
}
