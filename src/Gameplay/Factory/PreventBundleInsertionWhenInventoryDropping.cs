using UnityEngine;

namespace Gameplay.Factory
{
    /// <summary>
    /// Marks a carryable that an inventory drops out of a bundle, so that it is not put back
    /// into one.
    /// </summary>
    public class PreventBundleInsertionWhenInventoryDropping : MonoBehaviour
    {
    }
}
