/*
 * Builds a CameraShakeDetail from its serialized settings and hands it to
 * CameraShakeEffectController.Instance. It sends the shake at once or, when delay is positive,
 * from a coroutine after the delay. A shake can be fired on enable, stopped on disable, or toggled
 * from outside. It can also require a local player, and it can attach a distance attenuation
 * measured from the player ship.
 */
using System.Collections;
using SYSALIN;
using SYSALIN.Math;
using UnityEngine;

/// <summary>
/// The script should be delivered to the target for which shaking will be carried out.
/// Used to create different types of shaking,
/// as well as to provide automatic triggering of shaking when the game is launched
/// </summary>
public partial class CameraShakeEffectTrigger : MonoBehaviour
{
    [SerializeField] public bool triggerOnEnable;
    [SerializeField] public bool stopOnDisable;

#region Shake Details

    /// <summary>
    /// Becomes the detail's Id; triggers that share an Id replace each other's shakes in the
    /// controller.
    /// </summary>
    [SerializeField] public string shakeId;

    [SerializeField] public float defaultIntensity = 1.0f;
    [SerializeField] public float defaultFrequency = 0.5f;
    [SerializeField] public float delay = 0.0f;
    [SerializeField] public bool fade = false;
    [SerializeField] public float duration = 5.0f;

    /// <summary>
    /// Checked only by the parameterless TriggerCameraShake.
    /// </summary>
    [SerializeField] public bool localPlayerMustBeInShip;
    [SerializeField] public bool scaleDistanceToLocalPlayer;
    /// <summary>
    /// Caps the length of the attenuation offset, and is also passed as MaxAttenuationDistance.
    /// </summary>
    [SerializeField] public float maxDistance = 1;
    [SerializeField] public bool relativeToPlayerShip;
    [SerializeField] public Easings.Functions distanceEasingFunction = Easings.Functions.ExpoEaseInOut;
#endregion

    /// <summary>
    /// Assigned only on the delayed path and overwritten by each new delayed trigger.
    /// </summary>
    public Coroutine _coroutine;
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnEnable()
    {
        if (triggerOnEnable)
        {
            TriggerCameraShake();
        }
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnDisable()
    {
        if (stopOnDisable)
        {
            StopCameraShake();
        }
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void SetDuration(float dur) {
        // Only later triggers use the new duration; details already sent keep theirs.
        duration = dur;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void ToggleCameraShake(bool active)
    {
        if (active)
            TriggerCameraShake();
        else
            StopCameraShake();
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void StopCameraShake()
    {
        if(_coroutine != null)
        {
            // Only cancels a pending delayed trigger; a shake already handed to the controller
            // runs until its duration ends.
            StopCoroutine(_coroutine);
        }
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void TriggerCameraShake()
    {
        // Returns without shaking when a local player is required but absent.
        if(localPlayerMustBeInShip && healthTracker.LocalPlayer == null)
        {
            return;
        }
        TriggerCameraShake(1.0f);
    }


    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void TriggerCameraShake(float shakeIntensity)
    {
        // Create the CameraShakeDetail based on this component
        var detail = new CameraShakeDetail
        {
            Id = shakeId,
            Intensity = defaultIntensity,
            Frequency = defaultFrequency,
            Duration = duration,
            Fade = fade,
        };

        // Attenuate by distance to center of player ship (non-world space data)
        if (scaleDistanceToLocalPlayer && healthTracker.LocalPlayer)
        {
            // Vector from the player ship's position to this object.
            var vectorToPlayerShip = transform.position - healthTracker.LocalPlayer.playerShip.transform.position;
            // Keeps the direction but clamps the length to maxDistance: an offset of (30, 0, 40)
            // has length 50, so with maxDistance 20 it becomes (12, 0, 16).
            detail.SetAttenuation(vectorToPlayerShip.normalized * Mathf.Clamp(vectorToPlayerShip.magnitude, 0, maxDistance), 
                                relativeToPlayerShip ? healthTracker.LocalPlayer.playerShip.transform : transform, 
                                maxDistance);
            detail.AttenuationEasing = distanceEasingFunction;
        }

        // Trigger with a delay?
        if (delay > 0.0f)
        {
            // Each delayed call starts its own coroutine; only the latest is kept, so
            // StopCameraShake cancels only that one.
            _coroutine = StartCoroutine(DelayedTrigger(detail));
        }
        // Send right now
        else
        {
            CameraShakeEffectController.Instance.Shake(detail);
        }
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public IEnumerator DelayedTrigger(CameraShakeDetail detail)
    {
        // WaitForSeconds runs on scaled time, unlike the controller's unscaled shake timing.
        yield return new WaitForSeconds(delay);
        // CameraShakeEffectController.Instance must exist when the delay ends.
        CameraShakeEffectController.Instance.Shake(detail);
        yield return null;
    }
}
