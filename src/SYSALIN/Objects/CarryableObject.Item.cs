namespace SYSALIN.Objects
{
    public partial class CarryableObject
    {
        /// <summary>
        /// The item's rip value; while it is not zero the item shows the plain twinkle.
        /// </summary>
        [System.NonSerialized] public float EffectiveRip;

        /// <summary>
        /// The item's id, as its colour assets are named: the carryable's name.
        /// </summary>
        public string ItemId => carryableName;
    }
}
