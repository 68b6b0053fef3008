namespace SYSALIN.Objects
{
    public partial class CarryableObject
    {
        /// <summary>
        /// The data the carryable holds (such as the homunculus it is); null for none.
        /// </summary>
        [System.NonSerialized] public object ObjectData;
    }
}
