using UnityEngine;

/// <summary>
/// Marks an object that hangs from a bone; the BoneAttacher above it holds it there.
/// </summary>
public class Attachment : MonoBehaviour
{
}
