namespace SYSALIN.Ship.Object
{
    public partial class ResourceContainer
    {
        /// <summary>
        /// How far a top-up over time has got (0 when none runs).
        /// </summary>
        [System.NonSerialized] public float TopUpOverTimeProgress;
    }
}
