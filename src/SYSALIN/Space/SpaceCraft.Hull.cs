namespace SYSALIN.Space
{
    public partial class SpaceCraft
    {
        /// <summary>
        /// The craft's hull points and the hits it takes.
        /// </summary>
        public SpaceCraftHullInfo Hull => Info.Hull;
    }
}
