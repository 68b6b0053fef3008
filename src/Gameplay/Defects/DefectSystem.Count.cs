namespace Gameplay.Defects
{
    public partial class DefectSystem
    {
        /// <summary>
        /// The defects active now.
        /// </summary>
        public int DefectCount => ActiveDefectAmount;
    }
}
