using System.Collections.Generic;
using SYSALIN.Ship.Status;
using UnityEngine;

/// <summary>
/// The status a ship shows its crew: the cruising mode it is in, none while it flies by hand.
/// One sits on each ship's object; the last one woken is the instance the game asks about.
/// </summary>
public partial class ShipStatus : MonoBehaviour
{
    /// <summary>
    /// Lets a status event through at most once per its maxFrequency seconds.
    /// </summary>
    public class EventGate
    {
        private readonly Dictionary<AbstractShipStatusEvent, float> _lastPassed = new Dictionary<AbstractShipStatusEvent, float>();

        /// <summary>
        /// True, and the time noted, when the event never passed or passed at least its
        /// maxFrequency seconds ago.
        /// </summary>
        public bool HasBeenLongEnoughSinceLast(AbstractShipStatusEvent statusEvent)
        {
            var now = Time.time;
            if (_lastPassed.TryGetValue(statusEvent, out var last) && now - last < statusEvent.maxFrequency)
            {
                return false;
            }

            _lastPassed[statusEvent] = now;
            return true;
        }
    }

    public static readonly EventGate LogEventGate = new EventGate();

    public static ShipStatus Instance { get; private set; }

    /// <summary>
    /// The cruising mode the ship is in; null while cruising is off.
    /// </summary>
    public CruisingModeStatus? Status;

    /// <summary>
    /// The terminal in charge of the ship.
    /// </summary>
    public SYSALIN.Ship.Modules.TerminalModule ActiveTerminal;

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

    /// <summary>
    /// The status of the given ship, added to its object the first time it is asked for.
    /// </summary>
    public static ShipStatus Of(Component ship)
    {
        var status = ship.GetComponent<ShipStatus>();
        return status != null ? status : ship.gameObject.AddComponent<ShipStatus>();
    }
}
