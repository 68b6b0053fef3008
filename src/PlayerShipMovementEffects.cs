/*
 * Measures helm acceleration on the player's ship for effects such as camera shake. Each frame it
 * first moves every slot's current value into previous. It then fills six slots from the helm's
 * axis × speed × multiplier: index 0 forward, 1 vertical, 2 strafe, 3 yaw, 4 pitch, 5 roll. When
 * the flight helm is off, all six are zeroed. AccelerationsUpdated is raised afterwards, so
 * listeners see both this frame's and last frame's values. Helm and drive module are fetched
 * lazily from the tagged engine found in Awake.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Game.Player;
using SYSALIN.Ship.Modules;
using Gameplay.Ship;
using UnityEngine;

public class PlayerShipMovementEffects : MonoBehaviour
{
    public enum AccelerationType
    {
        Forward,
        Vertical,
        Strafe,
        Yaw,
        Pitch,
        Roll
    }
    /// <summary>
    /// Slots are identified by their index in the list.
    /// </summary>
    public class AccelerationValue
    {
        public readonly AccelerationType type;
        public float current;
        public float previous;

        public void EndFrame()
        {
            previous = current;
        }

        public bool IsAboveValue(float val) => current > val;

        public bool IsIncreasing()
        {
            return previous < current;
        }

        public void SetCurrent(float val)
        {
            current = val;
        }
    }

    public event Action AccelerationsUpdated;

    /// <summary>
    /// IsAnyAccelerationAboveDeadZoneValue and IsAccelerating compare against this value.
    /// </summary>
    [Tooltip("Accelerations less than this will be rounded down to 0")]
    [SerializeField]
    public float deadZoneValue = 1f;

    public ShipEngine _engine;

    public Helm Helm { get; set; }
    public VoidDriveModule DriveModule { get; set; }

    public readonly List<AccelerationValue> _accelerations = new()
    {
        new AccelerationValue()
        {
            current = 0,
            previous = 0,
        },
        new AccelerationValue()
        {
            current = 0,
            previous = 0,
        },
        new AccelerationValue()
        {
            current = 0,
            previous = 0,
        },
        new AccelerationValue()
        {
            current = 0,
            previous = 0,
        },
        new AccelerationValue()
        {
            current = 0,
            previous = 0,
        },
        new AccelerationValue()
        {
            current = 0,
            previous = 0,
        },
    };

    public List<AccelerationValue> Accelerations => _accelerations;

    /// <summary>
    /// Needs the player ship's engine (tagged "Player Engine") when Awake runs.
    /// </summary>
    public void Awake()
	{
        _engine = GameObject.FindWithTag("Player Engine").GetComponent<ShipEngine>();
    }

    public void Start()
    {

    }

    public void Update()
    {
       UpdateAccelerations();
    }

    public void UpdateAccelerations()
	{
		// Stops the whole update, including the event, until both modules are found.
		if (!GetModules()) return;

        // Must run before the new values are written, so previous holds last frame's value and
        // IsIncreasing compares the two frames.
        SetLastAccelerations();

        if (DriveModule.FlightHelmEnabled)
        {
            _accelerations[0].current = Helm.Forward.Axis.z * Helm.Forward.Speed * Helm.Forward.Multiplier;
            _accelerations[1].current = Helm.Vertical.Axis.y * Helm.Vertical.Speed * Helm.Vertical.Multiplier;
            _accelerations[2].current = Helm.Strafe.Axis.x * Helm.Strafe.Speed * Helm.Strafe.Multiplier;

            // Yaw reads the rotation's y axis.
            _accelerations[3].current = Helm.Rotation.Axis.y * Helm.Rotation.Speed * Helm.Rotation.Multiplier;
            _accelerations[4].current = Helm.Pitch.Axis.x * Helm.Pitch.Speed * Helm.Pitch.Multiplier;
            _accelerations[5].current = Helm.Roll.Axis.z * Helm.Roll.Speed * Helm.Roll.Multiplier;
        }
        else
        {
			_accelerations[0].current = 0;
			_accelerations[1].current = 0;
			_accelerations[2].current = 0;

			_accelerations[3].current = 0;
			_accelerations[4].current = 0;
			_accelerations[5].current = 0;
		}

        AccelerationsUpdated?.Invoke();
    }

    public void SetLastAccelerations()
    {
        foreach (var item in _accelerations)
        {
            item.EndFrame();
        }
    }

    public bool GetModules()
    {
        if (_engine)
        {
            // is null bypasses Unity's overloaded null check, so a destroyed Helm that is still
            // referenced is not looked up again.
            if (Helm is null)
            {
                if (_engine.TryGetComponent(out Helm helm))
                {
                    Helm = helm;
                }
                else
                {
                    Debug.LogError("Helm is null");
                    // Removes this component when the engine lacks the module, so updates end for
                    // good.
                    Destroy(this);
                    return false;
                }
            }

            if (DriveModule is null)
            {
                if (_engine.TryGetComponent(out VoidDriveModule drive))
                {
                    DriveModule = drive;
                }
                else
                {
                    Debug.LogError("Drive module is null");
                    Destroy(this);
                    return false;
                }
            }
        }

        // If the engine itself is missing no lookup happens, and Unity's bool conversion returns
        // false for modules that were never set.
        return Helm && DriveModule;
    }

    public bool IsAnyAccelerationAboveDeadZoneValue()
    {
        foreach (var item in _accelerations)
        {
            // Inclusive at the edge: with dead zone 1, a value of exactly -1 counts here but not
            // in IsAccelerating, which uses a strict comparison on the forward slot only.
            if (item.current >= deadZoneValue || item.current <= -deadZoneValue)
                return true;
        }

        return false;
    }

    public bool IsAccelerating() => Mathf.Abs(_accelerations[0].current) > deadZoneValue;

    public bool IsMoving() => IsAccelerating() && DriveModule.FlightHelmEnabled;
}
