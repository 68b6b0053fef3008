using UnityEngine;

/// <summary>
/// Sits on a bone and holds the Attachment objects placed under it.
/// </summary>
public class BoneAttacher : MonoBehaviour
{
    /// <summary>
    /// Lets go of every Attachment under this bone: each keeps its place in the world and leaves
    /// the bone's hierarchy.
    /// </summary>
    public void Deattach()
    {
        foreach (var attachment in GetComponentsInChildren<Attachment>(true))
        {
            attachment.transform.SetParent(null, true);
        }
    }
}
