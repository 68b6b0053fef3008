namespace SYSALIN.Space
{
    public partial class SpaceCraft
    {
        /// <summary>
        /// Set once the players have taken the craft over.
        /// </summary>
        [System.NonSerialized] public bool IsTakenOver;
    }
}
