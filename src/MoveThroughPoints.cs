/*
 * Ability that moves the character along a fixed list of points, advancing to the next point when
 * close enough and wrapping back to the first after the last. The character snaps to the local
 * player's position while on the last point, or when the root is more than 10 units from that
 * player.
 */
using SYSALIN.Ship.Modules;
using SYSALIN.Game.Player;
using DG.Tweening;
using UnityEngine;
using Opsive.UltimateCharacterController.Character.Abilities;
using Sirenix.Serialization.Utilities;
using SYSALIN.Network;


public class MoveThroughPoints : Ability{
    
    public Vector3[] Points;
    public int currentTargetIndex = 0;


    [SerializeField] public float distanceToChangeTarget = 0.1f;


    [SerializeField] public float speed = 3;


    public Vector3 currentLocalPosition;
    public Transform rootTransform;
    public LocalPlayer localPlayer;
    public Vector3 targetPos;



    public override bool SyncAbilityState => true;

    
    public float DistanceToChangeTarget
    {
        get => distanceToChangeTarget;
        set => distanceToChangeTarget = value;
    }

    public float Speed
    {
        get => speed;
        set => speed = value;
    }
    
    public void SetMovePoints(Transform[] targets)
    {
        // Positions are copied at call time, so later movement of the targets is not followed.
        Points = new Vector3[targets.Length];
        for (int i = 0; i < targets.Length; i++)
        {
            Points[i] = targets[i].transform.position;
        }
    }

    public override void Awake() {
        base.Awake();
    }

    public override void AbilityStarted() {
        base.AbilityStarted();
        
        // Calls the base handler directly, so the LocalPlayer check and the index reset in the
        // override below do not run at start.
        base.OnTriggerEnter(null);
    }

    public override void AbilityStopped(bool force) {
        
        base.AbilityStopped(force);
    }

    public override void OnTriggerEnter(Collider other) {
        // Only a collider under a LocalPlayer sets the target, and it sets it to the second point,
        // skipping index 0.
        if (!other.GetComponentInParent<LocalPlayer>()) return;
        currentTargetIndex = 1;
    }


    public override void UpdatePosition()
    {
        if (Points.Length == 0)
        {
            //DontMove
            m_CharacterTransform.position = rootTransform.position;
            return;
        }
        if(currentTargetIndex == Points.Length - 1 || Vector3.Distance(rootTransform.position,localPlayer.transform.position) > 10)
        {
            m_CharacterTransform.position = localPlayer.transform.position;
        }
        else
        {
            m_CharacterTransform.localPosition = currentLocalPosition;
        }
        // With three points, reaching point 2 raises the index to 3, which wraps to 0.
        if (Vector3.Distance(m_CharacterTransform.localPosition, Points[currentTargetIndex]) < distanceToChangeTarget)
        {
            currentTargetIndex++;
            if (currentTargetIndex >= Points.Length)
            {
                currentTargetIndex = 0;
                
            }
        }
        // Moves speed * deltaTime each frame: speed 3 at 60 frames per second advances 0.05 units.
        currentLocalPosition = Vector3.MoveTowards(
            currentLocalPosition, 
            
            Points[currentTargetIndex], 
            
            speed * Time.deltaTime);
    }
}
