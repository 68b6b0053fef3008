/*
 * Feeds a VFX graph with the local player's position and smoothed velocity, expressed in the space
 * of this object's parent. Enabling or entering a sector zeroes the graph inputs and pauses
 * updates. Exiting a sector captures the player transform and resumes them, so Update only does
 * work between an exit and the next entry or enable.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.VFX;


public class MovementSpeedParticleScaler : MonoBehaviour
{

    public Transform _localPlayerTransform;
    [SerializeField] public VisualEffect visualeffect;
    [SerializeField] public float smoothTime;

    public Transform thisTransform;

    public Vector3 _smoothedVelocity;
    public Vector3 _lastPosition;

    public bool _init = false;

    public const string SHIP_POSITION = "ShipPosition";
    public const string SHIP_VELOCITY = "ShipVelocity";
    public const string SHIP_SPEED = "ShipSpeed";

    public void OnEnable()
    {
        ResetEffect();
        SectorController.OnSectorEntered += OnSectorEntered;
        SectorController.OnSectorExited += OnSectorExited;
    }

    public void OnDisable()
    {
        SectorController.OnSectorEntered -= OnSectorEntered;
        SectorController.OnSectorExited -= OnSectorExited;
    }

    public void OnSectorExited(GameSessionSector obj)
    {
        Init();
    }

    public void OnSectorEntered(GameSessionSector obj)
    {
        ResetEffect();
    }
    
    public IEnumerator WaitOneFrame()
    {
        yield return null;
    }

    public void ResetEffect()
    {
        _init = false;
        // The coroutine yields once and returns, so it does not delay the resets below.
        StartCoroutine(nameof(WaitOneFrame));
        visualeffect.SetVector3(SHIP_VELOCITY,Vector3.zero);
        visualeffect.SetVector3(SHIP_POSITION,Vector3.zero);
        visualeffect.SetFloat(SHIP_SPEED,0);
        _smoothedVelocity = Vector3.zero;
    }

    public void Init()
    {
        _localPlayerTransform = LocalPlayerManager.Instance.FirstLocalActor.transform;
        thisTransform = transform;
        _init = true;
    }
    
    public void Update()
    {
        if (!_init)
        {
            return;
        }
        
        VisualEffect vfxGraphComponent = visualeffect;
        if (vfxGraphComponent.HasVector3(SHIP_POSITION))
        {
            if (thisTransform.parent != null)
            {
                vfxGraphComponent.SetVector3(SHIP_POSITION,thisTransform.parent.InverseTransformPoint(_localPlayerTransform.position));
            }
            else
            {
                vfxGraphComponent.SetVector3(SHIP_POSITION,thisTransform.InverseTransformPoint(_localPlayerTransform.position));
            }
        }
        if (vfxGraphComponent.HasVector3(SHIP_VELOCITY))
        {
            // Position is tracked in the player's parent space, so the displacement excludes any
            // motion of that parent.
            Vector3 currentPos = _localPlayerTransform.parent.InverseTransformPoint(_localPlayerTransform.position);
            Vector3 displacement = (currentPos - _lastPosition);
            var velocity = displacement/Time.deltaTime;
                                        
            // With smoothTime 0.5 and a 0.02 second frame, each frame moves 4% of the way toward
            // the new velocity. A smoothTime of 0 or less uses the raw velocity.
            _smoothedVelocity = Vector3.Lerp(_smoothedVelocity, velocity, (smoothTime > 0 ? Time.deltaTime / smoothTime : 1));
                                    
            Transform velocitySpace = thisTransform.parent != null ? thisTransform.parent : thisTransform;
            // The smoothed velocity goes from the player's parent space to world space, then into
            // the same space used for SHIP_POSITION.
            vfxGraphComponent.SetVector3(SHIP_VELOCITY,velocitySpace.InverseTransformVector(_localPlayerTransform.parent.TransformVector(_smoothedVelocity)));                                        
            // _lastPosition updates only when the graph has the velocity property, because it is
            // set inside this branch.
            _lastPosition = currentPos;
        }
}
}
