using UnityEngine;

public class VFXTargetUpdater : MonoBehaviour
{
    [SerializeField]
    public Transform transformToMove;
    /// <summary>
    /// Transform whose position transformToMove follows.
    /// </summary>
    public Transform targetTransform;
}
