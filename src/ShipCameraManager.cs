using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player ship's camera rig: keeps the lasting shakes that ship systems create and tune, and
/// hands each active one on to the camera shake controller.
/// </summary>
public class ShipCameraManager : MonoBehaviour
{
    public static ShipCameraManager Instance;

    /// <summary>
    /// The shakes created here, with whether each is active and whether it also turns the camera.
    /// </summary>
    public readonly Dictionary<CameraShakeDetail, ShakeState> shakes = new Dictionary<CameraShakeDetail, ShakeState>();

    /// <summary>
    /// Whether a created shake is active and whether it turns the camera as well as moving it.
    /// </summary>
    public class ShakeState
    {
        public bool Influence;
        public bool Rotation;
    }

    public static bool TryGetInstance(out ShipCameraManager manager)
    {
        manager = Instance;
        return manager != null;
    }

    public void Awake()
    {
        Instance = this;
    }

    public void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// Registers a shake, inactive until SetShakeInfluence turns it on.
    /// </summary>
    public void CreateShake(CameraShakeDetail detail)
    {
        if (detail != null && !shakes.ContainsKey(detail))
        {
            shakes.Add(detail, new ShakeState());
        }
    }

    public void SetShakeInfluence(CameraShakeDetail detail, bool influence)
    {
        if (!TryGetState(detail, out var state))
        {
            return;
        }
        state.Influence = influence;
        detail.RemoveShake = !influence;
        Apply(detail, state);
    }

    public void SetShakeStrength(CameraShakeDetail detail, float strength)
    {
        if (TryGetState(detail, out var state))
        {
            detail.Intensity = strength;
            Apply(detail, state);
        }
    }

    public void SetShakeSpeed(CameraShakeDetail detail, float speed)
    {
        if (TryGetState(detail, out var state))
        {
            detail.Frequency = speed;
            Apply(detail, state);
        }
    }

    public void SetShakeRotation(CameraShakeDetail detail, bool rotation)
    {
        if (TryGetState(detail, out var state))
        {
            state.Rotation = rotation;
        }
    }

    public bool TryGetState(CameraShakeDetail detail, out ShakeState state)
    {
        state = null;
        return detail != null && shakes.TryGetValue(detail, out state);
    }

    /// <summary>
    /// An active shake is (re)started on the camera shake controller with its current values.
    /// </summary>
    public void Apply(CameraShakeDetail detail, ShakeState state)
    {
        if (state.Influence && CameraShakeEffectController.Instance != null)
        {
            CameraShakeEffectController.Instance.Shake(detail);
        }
    }
}
