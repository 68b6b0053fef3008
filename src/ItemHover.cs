using UnityEngine;

/// <summary>
/// Holds a model at a point: with _setToTransform, the object keeps to _localSpaceTarget in its
/// parent's space each frame.
/// </summary>
public class ItemHover : MonoBehaviour
{
    public Vector3 _localSpaceTarget;
    public bool _setToTransform;

    public void LateUpdate()
    {
        if (_setToTransform)
        {
            transform.localPosition = _localSpaceTarget;
        }
    }
}
