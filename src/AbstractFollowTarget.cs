/*
 * Base class for effects that stick to another transform and then remove themselves. Start
 * schedules destruction after the subclass's GetLifeTime plus timeOutStamp. LateUpdate copies the
 * target's position and rotation each frame. Once the target is gone, an opt-in flag queues a
 * single destruction half a second later.
 */
using UnityEngine;
using UnityEngine.Serialization;

public abstract class AbstractFollowTarget : MonoBehaviour
{
    [HideInInspector]
    public Transform FollowTarget;

    public bool SelfDestroyOnTargetDestruction;

    [SerializeField]
    public bool inverseRotation;

    public bool isWaitingForSelfDestruct = false;
    public float timeOutStamp = 2.0f;
    public Transform thisTransform;

    public abstract void SetSimulationTarget(Transform simulationTarget);

    public abstract float GetLifeTime();

    public void Start()
    {
        thisTransform = this.transform;
        Destroy(this.gameObject, GetLifeTime() + timeOutStamp);
    }

    public void LateUpdate()
    {
        if (FollowTarget != null)
        {
            thisTransform.position = FollowTarget.position;

            if (inverseRotation)
            {
                // Multiplying on the right by a 180 degree yaw turns the copy to face the other
                // way around the target's own up axis.
                thisTransform.rotation = FollowTarget.rotation * Quaternion.Euler(0, 180, 0);
            }
            else
            {
                thisTransform.rotation = FollowTarget.rotation;
            }
        }
        else
        {
            if (SelfDestroyOnTargetDestruction && !isWaitingForSelfDestruct)
            {
                Destroy(this.gameObject,0.5f);
                // The flag makes sure the 0.5 second destroy is queued only once while the target
                // stays null.
                isWaitingForSelfDestruct = true;
            }
        }
    }
}
