/*
 * Copies the target's world rotation onto this transform every frame.
 */
using UnityEngine;

public class FollowTargetRotation : MonoBehaviour
{
    [SerializeField] public Transform target;

    public void Update()
    {
        transform.rotation = target.rotation;
    }
}
