/*
 * A sector twist that disrupts the local ship over time. RunEffect starts two coroutines that tick
 * every activateInterval, up to maxEffectsToTrigger times each. The ship coroutine either adds a
 * random defect or switches off a few running modules. The EVA coroutine rolls a small chance each
 * tick, and when it hits it logs and stops. Both draw from one System.Random that Start seeds from
 * the orbit game event's seed, so the results depend on that seed and on the order in which the
 * two coroutines draw.
 */
using System.Collections;
using System.Collections.Generic;
using SYSALIN.Game;
using SYSALIN.Game.Player;
using SYSALIN.Ship.Modules;
using Gameplay;
using Gameplay.Defects;
using Gameplay.Damage;
using ResourceAssets;
using UnityEngine;

namespace SYSALIN.Client.Quests.SectorTwists
{   
    /// <summary>
    /// Mess up input for Player for some time.
    /// </summary>
    public partial class Interference : SectorTwist
    {
        /// <summary>
        /// Number of ticks each coroutine runs for. The ship coroutine also waits once more after
        /// its last tick.
        /// </summary>
        [Header("Player ship effect")] 
        [SerializeField] public int maxEffectsToTrigger = 30;
        [SerializeField] public float activateInterval = 5;
        /// <summary>
        /// Chance that a tick adds a defect rather than switching modules off. It applies only when
        /// at least one module can be switched off.
        /// </summary>
        [Range(0, 1)][SerializeField] public float chanceToCauseDefect = 0.9f;
        /// <summary>
        /// Used as the exclusive upper bound of Random.Next, so the default of 2 always switches
        /// off exactly one module.
        /// </summary>
        [SerializeField] public int maxModulesToSwitchOffPerEvent = 2;

        /// <summary>
        /// Rolled once per tick against the shared random source.
        /// </summary>
        [Header("EVA player effect")]
        [Range(0, 1)][SerializeField] public float chanceToEjectAir = 0.01f;

        public PlayerShipDefectDamageController _defectDamageController;
        public int _seed;
        public System.Random _rnd;
        
        /// <summary>
        /// RunEffect relies on the controller and _rnd set here, so Start must have run first.
        /// </summary>
        public void Start()
        {
            // Initialize values
            _defectDamageController = LocalPlayer.Ship.GetComponent<PlayerShipDefectDamageController>();
            _seed = (int)OrbitGameEvent.Seed;
            _rnd = new System.Random(_seed);
        }

        public override void RunEffect()
        {
            StartCoroutine(RunInterferenceOnPlayershipEffect());
            // eva:
            StartCoroutine(RunInterferenceOnEVAPlayerEffect());
        }

        public IEnumerator RunInterferenceOnEVAPlayerEffect()
        {
            for (int i = 0; i < maxEffectsToTrigger; i++)
            {
                var rndDouble = _rnd.NextDouble();
                // A hit only logs and ends this coroutine. No later ticks are rolled.
                if (rndDouble <= chanceToEjectAir)
                {
                    DevConsole.Log(DebugStatus.Info,
                        "EVA effects created from Interference quest twist - player will suffocate");
                    yield break;
                }

                yield return new WaitForSeconds(activateInterval);
            }
        }

        public IEnumerator RunInterferenceOnPlayershipEffect()
        {
            for (int i = 0; i < maxEffectsToTrigger; i++)
            {
                    // The target list is built fresh on every tick. With no running, eligible
                    // modules, the tick always adds a defect.
                    if (GetModuleTargets().Count > 0)  
                    {
                        if (_rnd.NextDouble() <= chanceToCauseDefect)
                            ActivateRandomDefect();
                        else
                            ToggleRandomSystem();
                    }
                    else
                        ActivateRandomDefect();

                yield return new WaitForSeconds(activateInterval);
            }
        }

        public void ActivateRandomDefect()
        {
            _defectDamageController.ActivateRandomDefect();
            DevConsole.Log(DebugStatus.Info, "Added random defect to player ship from Interference quest event.");
        }
        
        public void ToggleRandomSystem()
        {
            var moduleTargets = GetModuleTargets();
            // The upper bound is exclusive, so the count is 1 to max minus 1. When the max is 1,
            // Next(1, 1) returns 1.
            var count = _rnd.Next(1, maxModulesToSwitchOffPerEvent);
            var totalCount = Mathf.Min(count, moduleTargets.Count);
            DevConsole.Log(DebugStatus.Info, "Disabled " + totalCount + " systems of player ship from Interference quest event.");
            for (var i = 0; i < totalCount; i++)
            {
                var index = _rnd.Next(0, moduleTargets.Count);
                var mod = moduleTargets[index];
                mod.SwitchOffModuleByDefect();
                // Removing the chosen module keeps it from being picked twice in one event.
                moduleTargets.RemoveAt(index);
            }
        }

        /// <summary>
        /// Collects modules under the local game instance's active ship that are on and are not
        /// transponders. The list is empty when there is no game instance.
        /// </summary>
        public static List<CellModule> GetModuleTargets()
        {
            var targetModules = new List<CellModule>();
            var player = LocalPlayer.GameInstance;
            if (player != null)
            {
                var ship = player.ActiveShip.transform;
                var mods = ship.GetComponentsInChildren<CellModule>();
                if (mods != null)
                    foreach (var module in mods)
                    {
                        // if the module is already switched off or is a system that shouldn't
                        // be switched off as a defect (Transponder) skip over it
                        if (!module.IsOn || module.ModuleType == ModuleType.Transponder)
                            continue;

                        targetModules.Add(module);
                    }
            }

            return targetModules;
        }
        
    }
}
