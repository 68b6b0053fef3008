using UnityEngine;

namespace ResourceAssets
{
    /// <summary>
    /// Marks a field for the editor's asset picker; inert at run time.
    /// </summary>
    public class CarryableItemPickerAttribute : PropertyAttribute
    {
        /// <summary>The carryable the picker points at.</summary>
        public GUIDUnion GUID;
    }
}
