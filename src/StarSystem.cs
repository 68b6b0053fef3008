using System;
using System.Collections.Generic;
using SYSALIN.Space;
using UnityEngine;

/// <summary>
/// A star system in the scene: whether it is open to the crew yet, and the ships the AI flies in
/// it.
/// </summary>
public partial class StarSystem : MonoBehaviour
{
    public StarSystemState Status = new StarSystemState();

    /// <summary>
    /// The ships of the faction that no player flies.
    /// </summary>
    public IEnumerable<SpaceCraft> GetFactionAIShips(int faction)
    {
        foreach (var craft in FindObjectsOfType<SpaceCraft>())
        {
            if (craft.Faction == faction && !(craft is PlayerControlledShip))
            {
                yield return craft;
            }
        }
    }
}

/// <summary>
/// Whether a star system is open to the crew.
/// </summary>
public enum StarSystemStatus
{
    Closed,
    Open
}

/// <summary>
/// The status of a star system, telling listeners the old and new status when it changes.
/// </summary>
[Serializable]
public class StarSystemState
{
    [SerializeField]
    private StarSystemStatus _value = StarSystemStatus.Closed;

    public event Action<StarSystemStatus, StarSystemStatus> Changed;

    public StarSystemStatus Value
    {
        get => _value;
        set
        {
            if (_value == value) return;
            var old = _value;
            _value = value;
            Changed?.Invoke(old, value);
        }
    }

    public bool IsOpen => _value == StarSystemStatus.Open;
}
