/*
 * A constant twist that, every checkInterval seconds, deactivates every CellModule under the
 * referenced object from the local player's active ship. On disable it applies every one of those
 * modules back to the ship before the base disable runs. The timer adds the frame time and
 * restarts at zero after each sweep.
 */
using SYSALIN.Client.Utils;
using SYSALIN.Ship.Modules;
using UnityEngine;

namespace SYSALIN.Client.Quests.SectorTwists
{
    /// <summary>
    /// Tear apart a module/system
    /// </summary>
    public class ModuleDisabler : SectorTwist
    {
        [SerializeField] public float checkInterval = 5;
        [SerializeField] public CsObjectReference moduleTarget;
        
        public float _constantTimer;

        public override void UpdateConstantTwist()
        {
            _constantTimer += Time.deltaTime;
            // With the default of 5 s, the sweep runs on the first frame after 5 s have built up.
            // The overshoot is dropped when the timer is reset.
            if (_constantTimer > checkInterval)
            {
                DeactivateAllModulesOfType();
                _constantTimer = 0;
            }
        }

        public void DeactivateAllModulesOfType()
        {
            var moduleParent = moduleTarget.GetValue<GameObject>().transform;
            var modules = moduleParent.GetComponentsInChildren<CellModule>();
            var playerShip = SYSALIN.Game.Player.LocalPlayer.GameInstance.ActiveShip;
            foreach (var module in modules) 
            {
                module.DeactivateFromShip(playerShip);
            }
        }

        public override void OnDisable()
        {
            // Applies every module found under the target right now, however many sweeps ran
            // before.
            var moduleParent = moduleTarget.GetValue<GameObject>().transform;
            var modules = moduleParent.GetComponentsInChildren<CellModule>();
            var playerShip = SYSALIN.Game.Player.LocalPlayer.GameInstance.ActiveShip;
            foreach (var module in modules)
            {
                module.ApplyEffectToShip(playerShip);
            }
            base.OnDisable();
        }
    }
}
