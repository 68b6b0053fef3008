using System;
using UnityEngine;

public partial class CharacterAtmosphericDataTracker
{
    /// <summary>
    /// The oxygen the character breathes per second and the temperature around it, from the
    /// atmosphere last collected; the events fire when either changes.
    /// </summary>
    public float AtmosphericOxygenExposurePerSecond { get; private set; }
    public float TemperatureKelvin { get; private set; }

    public event Action OnAtmosphericOxygenExposureChanged;
    public event Action OnTemperatureChanged;

    public void Update()
    {
        if (!Enabled || !AtmosphereDataTrackingEnabled)
        {
            return;
        }

        RefreshExposure();
    }

    /// <summary>
    /// Takes the oxygen and temperature of the collected atmosphere and tells the listeners of
    /// each value that changed.
    /// </summary>
    public void RefreshExposure()
    {
        float oxygen = AtmosphereData.Oxygen;
        float temperature = AtmosphereData.Temperature;

        if (!Mathf.Approximately(oxygen, AtmosphericOxygenExposurePerSecond))
        {
            AtmosphericOxygenExposurePerSecond = oxygen;
            OnAtmosphericOxygenExposureChanged?.Invoke();
        }

        if (!Mathf.Approximately(temperature, TemperatureKelvin))
        {
            TemperatureKelvin = temperature;
            OnTemperatureChanged?.Invoke();
        }
    }
}

public partial class CharacterAtmosphericDataTracker
{
    /// <summary>
    /// Whether the point lies on a room's edge rather than inside a room: it belongs to no room.
    /// </summary>
    public bool IsOnBoundry(Gameplay.Atmosphere.RoomPoint point)
    {
        return point != null && point._cachedRoom == null;
    }
}
