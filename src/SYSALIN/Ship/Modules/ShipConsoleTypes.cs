/*
 * Defines small ship-side components that console code reaches for: engine booster charges, module
 * lookup by name, power and air, payload launcher controls, defect tracking and repair, console
 * power and powered rooms. Most are plain holders. The behaviour sits in a few places:
 * EngineComponent sets powered thrusters to charged on a full charge, and the launcher relays to
 * ShipPayloadLaunchSystem. In the defect classes, highlighting adds a random free defect index to
 * a system, and repairing removes one or all of them.
 */
using System.Collections.Generic;
using System.Linq;
using Gameplay.CompositeWeapons;
using ResourceAssets;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// An engine: its two booster charges (0..1). The ship's thruster booster controller is its
    /// engine: a full charge stands its powered boosters charged.
    /// </summary>
    public class EngineComponent : MonoBehaviour
    {
        private float _abCharge;
        private float _cdCharge;

        public float ABCharge
        {
            get => _abCharge;
            set => _abCharge = Charge(value);
        }

        public float CDCharge
        {
            get => _cdCharge;
            set => _cdCharge = Charge(value);
        }

        /// <summary>
        /// Any value at or above 1 marks every power-transmitting ThrusterBooster on this object or
        /// its children, inactive ones included, as charged at once. The value itself is stored as
        /// given, so 1.5 stays 1.5.
        /// </summary>
        private float Charge(float charge)
        {
            if (charge >= 1f)
            {
                foreach (var booster in GetComponentsInChildren<ThrusterBooster>(true))
                {
                    if (booster.TransmitPower)
                    {
                        booster.SetChargedImmediate();
                    }
                }
            }
            return charge;
        }
    }

    /// <summary>
    /// The ship's movement: the modules the pilot reaches, by name.
    /// </summary>
    public class ShipMovement : MonoBehaviour
    {
        public List<string> cellModuleNames = new List<string>();

        /// <summary>
        /// Searched again on every access, inactive children included, and returned as a new array
        /// each time.
        /// </summary>
        public CellModule[] Modules => GetComponentsInChildren<CellModule>(true);

        /// <summary>
        /// Matches on the GameObject name and returns the first match in hierarchy order, or null
        /// when none matches.
        /// </summary>
        public T GetComponentByName<T>(string componentName) where T : Component =>
            GetComponentsInChildren<T>(true).FirstOrDefault(c => c.name == componentName);
    }

    /// <summary>
    /// The ship's power and air.
    /// </summary>
    public class PowerManager : MonoBehaviour
    {
        public float storedAir = 100f;
        public PowerMonitor powerMonitor = new PowerMonitor();
    }

    public class PowerMonitor
    {
        public int Sent;

        public void SendDataToServer() => Sent++;
    }

    /// <summary>
    /// The payload launchers of a ship: selecting and launching the loaded socket, through the
    /// ship's <see cref="ShipPayloadLaunchSystem"/> (which is one).
    /// </summary>
    public class SocketContainerSpaceCraft : MonoBehaviour
    {
        public List<SocketCallbackProxy> socketArray = new List<SocketCallbackProxy>();

        /// <summary>
        /// Looked up on every call; when no launch system is found, the Call methods below do
        /// nothing.
        /// </summary>
        public ShipPayloadLaunchSystem LaunchSystem => GetComponentInChildren<ShipPayloadLaunchSystem>(true);

        /// <summary>
        /// Selecting next means cycling upwards.
        /// </summary>
        public void CallUnitySocketSelectNext() => CallUnitySocketSelectNextUpwards();

        public void CallUnitySocketSelectNextUpwards() => LaunchSystem?.CycleUpwards();

        public void CallUnitySocketSelectNextDownwards() => LaunchSystem?.CycleDownwards();

        public void CallUnityLaunchActiveSocket() => LaunchSystem?.TryFire();
    }

    /// <summary>
    /// The defects of a ship: highlighting and repairing them.
    /// </summary>
    public class DefectShip : MonoBehaviour
    {
        public float DamageRequired;
        public DefectHighlighting highlighting = new DefectHighlighting();
        public DefectRepairing repairing = new DefectRepairing();
    }

    public class DefectHighlighting
    {
        public DefectShipSystem Highlighted;

        /// <summary>
        /// Passes the call to the highlighted system, which adds one random defect that is not yet
        /// active.
        /// </summary>
        public void ActivateHighlighted()
        {
            if (Highlighted != null)
            {
                Highlighted.SetRandomNotNotDefectActive();
            }
        }
    }

    public class DefectRepairing
    {
        public DefectShipSystem Highlighted;

        public void FixHighlighted()
        {
            if (Highlighted != null && Highlighted.ActiveDefects.Count > 0)
            {
                // Removes the defect that was activated first, since activations are appended in
                // order.
                Highlighted.ActiveDefects.RemoveAt(0);
            }
        }

        public void FixHighlightedSystem()
        {
            // Clears both the active and the highlighted defects of that system at once.
            if (Highlighted != null)
            {
                Highlighted.ActiveDefects.Clear();
                Highlighted.HighlightedDefects.Clear();
            }
        }
    }

    /// <summary>
    /// A ship system that gets defects: its defects, its timer and the ship it is on.
    /// </summary>
    public class DefectShipSystem : MonoBehaviour
    {
        public List<int> HighlightedDefects = new List<int>();
        public List<int> ActiveDefects = new List<int>();
        public DefectHighlighter Highlighter = new DefectHighlighter();
        public DamageClassArchetype DamageClassArchetype = new DamageClassArchetype();
        public DefectShipContainer ShipContainer = new DefectShipContainer();
        /// <summary>
        /// The number of defect slots a system has; indices run from 0 to DefectCount-1.
        /// </summary>
        public int DefectCount = 4;
        private SYSALIN.Client.Player.Timer _timer;

        public void SetRandomNotNotDefectActive()
        {
            // Collects the indices from 0 to DefectCount-1 that are not active and appends one of
            // them. With DefectCount 4 and active [1, 3], the free list is [0, 2]. Unity's integer
            // Random.Range excludes its upper bound, so any free index can be picked and none past
            // the end.
            var free = Enumerable.Range(0, DefectCount).Where(i => !ActiveDefects.Contains(i)).ToList();
            // When every index is already active, nothing is added.
            if (free.Count > 0)
            {
                ActiveDefects.Add(free[UnityEngine.Random.Range(0, free.Count)]);
            }
        }

        public void CallTimedIncrements() => SetRandomNotNotDefectActive();

        /// <summary>
        /// Made on the first call with an interval of 30 and reused after that.
        /// </summary>
        public SYSALIN.Client.Player.Timer GetTimer() => _timer ??= new SYSALIN.Client.Player.Timer { _timeInterval = 30f };
    }

    public class DefectHighlighter
    {
        public List<GameObject> Highlights = new List<GameObject>();

        public void ResetHighlightList() => Highlights.Clear();
    }

    public class DamageClassArchetype
    {
        public string name = "";
        public DefectDamageType DamageType = new DefectDamageType();
    }

    public class DefectDamageType
    {
        public FactionData Faction = new FactionData();
    }

    public class DefectShipContainer
    {
        public SpaceCraft shipBase;
    }

    /// <summary>
    /// The ship's console computer, powered on or off.
    /// </summary>
    public class SpaceCraftConsoleComputer : MonoBehaviour
    {
        public bool powered;

        public void SetPower(bool on) => powered = on;
    }

    public static class ShipComputer
    {
        public const string PowerCellAssetName = "PowerCell";
    }

    /// <summary>
    /// The rooms the ship powers, by kind.
    /// </summary>
    public class ShipPowerTarget : MonoBehaviour
    {
        public static ShipPowerTarget Instance;
        public List<GameObject> Mission = new List<GameObject>();
        public List<GameObject> Refinery = new List<GameObject>();

        public void Awake()
        {
            // The last ShipPowerTarget to wake becomes Instance; nothing here clears it when that
            // object is destroyed.
            Instance = this;
        }
    }

    public class MissionInterface : CellModule
    {
    }

    public class CarryablePowerCell : MonoBehaviour
    {
        public int availableLimbs;
    }
}
