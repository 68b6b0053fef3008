using System;
using UnityEngine;

/// <summary>
/// The audio mix's master: shows the voice-connection indicator while voice chat recovers.
/// </summary>
public class FMODMixMaster : MonoBehaviour
{
    public bool IndicatorVisible { get; private set; }

    public event Action<bool> OnIndicatorChanged;

    public void ShowIndicator() => SetIndicator(true);

    public void HideIndicator() => SetIndicator(false);

    private void SetIndicator(bool visible)
    {
        if (IndicatorVisible == visible)
            return;

        IndicatorVisible = visible;
        OnIndicatorChanged?.Invoke(visible);
    }
}
