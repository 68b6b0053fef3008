using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Hatch open and close are exposed as UnityEvents so that they can be wired in the inspector.
/// </summary>
public class CloneHatchAnimationController : MonoBehaviour
{
    public UnityEvent OnOpenHatch;
    public UnityEvent OnCloseHatch;

    /// <summary>
    /// Played when a clone steps out; the value is the healing boost the clone leaves with.
    /// </summary>
    public UnityEvent<float> OnSpawnEffectPlayed = new UnityEvent<float>();

    /// <summary>
    /// Opens or closes the hatch.
    /// </summary>
    public void Trigger(bool open)
    {
        if (open)
        {
            OnOpenHatch?.Invoke();
        }
        else
        {
            OnCloseHatch?.Invoke();
        }
    }

    public void OnSpawnEffect(float healingBoost)
    {
        OnSpawnEffectPlayed.Invoke(healingBoost);
    }
}
