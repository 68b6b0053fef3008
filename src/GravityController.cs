/*
 * Tells subscribers of OnGravityChanged whether gravity is on, and re-sends that whenever the
 * power provider changes state or the override is replaced. OnEnable subscribes to the provider's
 * OnPowerChange and pushes the current state at once; with no provider it pushes a single update.
 * Gravity counts as active when no provider is set, when the override returns true, or when the
 * provider is powered.
 */
using System;
using Gameplay.SpacePlatforms;
using Gameplay.Power;
using Photon.Pun;
using UnityEngine;

public partial class GravityController : MonoBehaviour
{
    public PowerSystem GravityProvider;
    public Func<bool> gravityOverride;
    public Action<bool> OnGravityChanged;

    public void OnEnable()
    {
        if (GravityProvider != null)
        {
            GravityProvider.OnPowerChange += OnGravityProviderPowerStateChanged;
            OnGravityProviderPowerStateChanged(GravityProvider.PowerState);
        }
        else
        {
            NotifyGravityStatus();
        }
    }

    public void OnDisable()
    {
        if (GravityProvider != null)
        {
            GravityProvider.OnPowerChange -= OnGravityProviderPowerStateChanged;
        }
    }

    public bool IsGravityActive()
    {
        // The conditions are checked left to right, so when the provider is missing the method
        // returns true before PowerState is read.
        return GravityProvider == null || gravityOverride?.Invoke() == true || GravityProvider.PowerState;
    }

    /// <summary>
    /// The incoming state is not used; NotifyGravityStatus reads it again through IsGravityActive
    /// so that the override still applies.
    /// </summary>
    public void OnGravityProviderPowerStateChanged(bool gravityProviderPowerState)
    {
        NotifyGravityStatus();
    }

    public void NotifyGravityStatus()
    {
        OnGravityChanged?.Invoke(IsGravityActive());
    }

    public void SetGravityOverride(Func<bool> gravityOverride)
    {
        this.gravityOverride = gravityOverride;
        NotifyGravityStatus();
    }
}
