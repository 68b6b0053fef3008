namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// Where a character's hands hold the helm; its manager is the object it belongs to.
    /// </summary>
    public class HelmIKTarget
    {
        public HelmIKTarget(SYSALIN.Ship.IEnvironmentalObject manager)
        {
            Manager = manager;
        }

        public SYSALIN.Ship.IEnvironmentalObject Manager { get; }
    }
}
