using UnityEngine;

/// <summary>
/// The ship's clone tube: how efficiently it captures the player's clone, shown on the clone-tube
/// screen, and whether the local player is inside it.
/// </summary>
public class ShipClonetube : MonoBehaviour
{
    /// <summary>
    /// The length of one clone-tube cycle, which the screen's ring pulses with.
    /// </summary>
    public const float CYCLE_TIME_SECONDS = 2f;

    /// <summary>
    /// The capture efficiency of the local player's clone tube, 0..1.
    /// </summary>
    public static float _currentEfficiency;

    public void SetEfficiency(float efficiency)
    {
        _currentEfficiency = Mathf.Clamp01(efficiency);
        ClonetubeUIEvents.Instance.OnEfficiencyUpdated.Publish((int)(_currentEfficiency * 100));
    }

    public void SetLocalOccupant(bool inside)
    {
        ClonetubeUIEvents.Instance.OnLocalOccupantChanged.Publish(inside);
    }
}
