using UnityEngine;

public partial class HomunculusVisualEffect
{
    /// <summary>
    /// The pin of that kind on this object, else on its parents.
    /// </summary>
    public T GetPin<T>() where T : Component
    {
        var pin = GetComponentInChildren<T>();
        return pin != null ? pin : GetComponentInParent<T>();
    }
}
