using SYSALIN.Ship.Modules;
using SYSALIN.Ship.Status;
using UnityEngine;

/// <summary>
/// The player ship's status: its cruising mode, the terminal in charge and the crew member last
/// operating it; and the gate that keeps status log events from repeating too often.
/// </summary>
public class ShipStatus : MonoBehaviour
{
    /// <summary>
    /// The status of the player ship now in the scene, or null.
    /// </summary>
    public static ShipStatus Instance { get; private set; }

    public static readonly ShipLogEventGate LogEventGate = new ShipLogEventGate();

    /// <summary>
    /// The cruising mode, or null while cruise control is off.
    /// </summary>
    public CruisingModeStatus? Status;

    public TerminalModule ActiveTerminal;

    /// <summary>
    /// The user id of the crew member who last took the operator's chair.
    /// </summary>
    public string CachedOperatorId;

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
}
