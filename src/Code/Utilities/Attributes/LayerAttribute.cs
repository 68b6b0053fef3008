using UnityEngine;

namespace Code.Utilities.Attributes
{
    /// <summary>
    /// Marks an int field holding a layer index, which the inspector shows as a layer picker.
    /// </summary>
    public class LayerAttribute : PropertyAttribute
    {
    }
}
