using UnityEngine;

namespace Code.Utilities.Attributes
{
    /// <summary>
    /// Marks a field holding an asset whose own fields the inspector shows inline, folded out.
    /// </summary>
    public class ExpandableAttribute : PropertyAttribute
    {
    }
}
