using UnityEngine;

/// <summary>
/// Highlight forced onto an object regardless of aim; Destroy removes it from the object.
/// </summary>
public class ForcedHighlight : MonoBehaviour
{
    public void Destroy()
    {
        Object.Destroy(this);
    }
}
