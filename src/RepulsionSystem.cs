/*
 * Pushes the ship's parent platform with the velocity of this object's own rigidbody. Each
 * FixedUpdate pins the rigidbody to the transform, converts its velocity through
 * Settings.ConvertForceToVelocity and adds the result to the platform as a velocity change.
 * Contacts with objects on the static collision layer are tracked in Collisions and raise
 * OnCollision. Every 10 s, entries that are destroyed or disabled are removed. Entering the void
 * stops the push, and clients that do not own the PhotonView disable the component.
 */
using Photon.Pun;
using UnityEngine;
using Gameplay.SpacePlatforms;
using Gameplay.Ship.VoidJump;
using System.Collections.Generic;
using System.Linq;
using SYSALIN.Space;
using Gameplay.Repulsion;

public class RepulsionSystem : MonoBehaviour
{
    public RepulsionSettings Settings;

    [SerializeField] public PhotonView shipPhotonView;

    public Rigidbody rb;
    public Joint joint;
    public MovingSpacePlatform shipPlatform;

    [field: System.NonSerialized]
    public List<Collider> Collisions = new List<Collider>();
    public bool disableRepusion = false;

    public RepeatEventScheduler.RepeatEventHandle validateCollisionsHandle;
    
    public System.Action OnCollision;

    public void Awake()
    {
        rb = GetComponent<Rigidbody>();
        joint = GetComponent<Joint>();
        shipPhotonView = GetComponent<PhotonView>();

        rb.position = transform.position;
    }

    public void Start()
    {
        shipPlatform = GetComponentInParent<MovingSpacePlatform>();

        // With no PhotonView the component stays enabled. Unity calls OnEnable before Start, so
        // non-owners schedule the validation job and then cancel it again in OnDisable.
        if (shipPhotonView != null && shipPhotonView.OwnerActorNr != PhotonNetwork.LocalPlayer.ActorNumber)
        {
            this.enabled = false;
        }
    }

    public void OnEnable()
    {
        // Runs ValidateTrackedCollisions every 10 seconds while the component is enabled.
        validateCollisionsHandle = RepeatEventScheduler.ScheduleActionRepeating(10.0f, false, ValidateTrackedCollisions);
    }

    public void OnDisable()
    {
        if (validateCollisionsHandle != null)
        {
            RepeatEventScheduler.CancelActionRepeating(validateCollisionsHandle);
        }
    }

    public void ValidateTrackedCollisions()
    {
        // The loop iterates over a copy, so removing entries from Collisions does not break the
        // enumeration.
        foreach (var collider in Collisions.ToList())
        {
            if (collider == null || !collider.enabled)
            {
                Collisions.Remove(collider);
            }
        }
    }

    public void PlayerShipVoidJumpPhaseChange(
        PlayerControlledShip playerControlledShip,
        VoidJumpState voidJumpState,
        VoidJumpState oldState)
    {
        // A null state skips the check. Once the flag is set, nothing in this class clears it.
        if (voidJumpState?.StateKind == VoidJumpStateKind.Void)
        {
            disableRepusion = true;
            Collisions.Clear();
        }
    }

    public void FixedUpdate()
    {
        if (disableRepusion)
        {
            return;
        }

        // Keeps the rigidbody at the transform's position, so only its velocity carries into the
        // push.
        rb.position = transform.position;

        var velocity = GetRepulsionForce();

        if (velocity != Vector3.zero)
        {
            shipPlatform.Rigidbody.AddForce(velocity, ForceMode.VelocityChange);
        }
    }

    public Vector3 GetRepulsionForce()
    {
        return Settings.ConvertForceToVelocity(
            force: rb.velocity);
    }

    public void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.layer == PlayerShipCollision.STATIC_OBJECT_COLLISION_LAYER)
        {
            // Duplicate entries are allowed. OnCollisionExit removes only the first matching
            // entry.
            Collisions.Add(collision.collider);
            OnCollision?.Invoke();
        }
    }

    public void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject.layer == PlayerShipCollision.STATIC_OBJECT_COLLISION_LAYER)
        {
            Collisions.Remove(collision.collider);
        }
    }

    public void OnDrawGizmos()
    {
        if (Settings != null)
        {
            Settings.OnDrawGizmos(gameObject);
        }
    }
}
