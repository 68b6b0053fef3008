using UnityEngine;

public partial class StatMod
{
    /// <summary>
    /// Where the mod comes from in the world, for a marker: its source's transform when the source
    /// is a component; null otherwise.
    /// </summary>
    public Transform MarkerTransform => _source is Component component && component != null ? component.transform : null;
}
