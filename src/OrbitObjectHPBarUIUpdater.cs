/*
 * Keeps one health bar element in step with a tracked orbit object. SetBarValues copies the
 * object's maximum and current HP into the progress bar, and OnInvulnerabilityChanged toggles the
 * shield's visible class. Dispose removes the handlers from the object's max health, hit point,
 * destroyed and invulnerability events and detaches the bar, so TrackedOrbitObject must still be
 * set when it runs.
 */
using System;
using System.Runtime.CompilerServices;
using SYSALIN.Space;
using UnityEngine;
using UnityEngine.UIElements;


public class OrbitObjectHPBarUIUpdater
{
    [NonSerialized]
    public OrbitObject TrackedOrbitObject;

    public VisualElement         healthBarVE;
    public ProgressBar           healthBarProgressBar;
    public VisualElement         healthBarContainer;
    public VisualElement         invulnerableShield;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetBarValues()
    {
        // With the bar's default low value of 0, a maximum of 200 and a current value of 150 show
        // the bar three quarters full.
        healthBarProgressBar.highValue = InfoGraphManager.OrbitObjectMaxHP(TrackedOrbitObject);
        healthBarProgressBar.value     = InfoGraphManager.OrbitObjectCurrentHP(TrackedOrbitObject);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Destroyed(OrbitObject obj)
    {
        Dispose();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnStartingHPChanged() => SetBarValues();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnInvulnerabilityChanged()
    {
        if (TrackedOrbitObject.IsInvulnerable)
        {
            invulnerableShield.AddToClassList("hp-visible");
        }
        else
        {
            invulnerableShield.RemoveFromClassList("hp-visible");
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateHPBar(float prevHP, float newHP)
    {
        // Both HP arguments are ignored; the bar re-reads the object's current values.
        SetBarValues();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Dispose()
    {
        TrackedOrbitObject.maxHealthChanged -= UpdateHPBar;
        TrackedOrbitObject.HitPointsChanged -= UpdateHPBar;
        TrackedOrbitObject.OnDestroyed -= Destroyed;
        TrackedOrbitObject.invulnerableChanged -= OnInvulnerabilityChanged;

        if(this.healthBarVE != null)
            this.healthBarVE.RemoveFromHierarchy();
    }
}
