/*
 * Scenario action that points selected spacecraft at a forced target. For each ship chosen by the
 * selection, a ship with a mine AI gets the target added, set as its forced target, and is then
 * flagged for spawning and spawned. A ship without a mine AI is self-destructed instead through an
 * RPC on the session ship list, which carries the target's id. Validate warns about selection
 * modes that do not fit this action, and LoadDynamicContent loads the target reference against the
 * scenario.
 */
using System;
using SYSALIN.Client.Utils;
using SYSALIN.Game.SpaceObjects.Controllers;
using SYSALIN.Space;
using Code.Utilities.Attributes;
using UnityEngine;
using Random = UnityEngine.Random;

namespace SYSALIN.Game.Scenarios.Actions
{
    [Serializable]
    public class ProximityMineForceTarget : AbstractScenarioClassifierAction, IDynamicScenarioLogic
    {
        [SerializeField]
        public SpaceCraftSelection shipSelection;
        
        [SerializeField]
        public CsObjectReference forcedTarget;

        public void Awake()
        {
        }

        /// <summary>
        /// These are warnings only; validation still passes with either selection mode.
        /// </summary>
        public override void Validate()
        {
            base.Validate();
            
            if (shipSelection.ShipCriteria == SpaceCraftSelection.SpaceCraftSelectionMode.ByFilters)
            {
                Debug.LogWarning($"{nameof(ProximityMineForceTarget)} action has 'ByFilter' selection method, movement shouldn't happen for all events.");
            }

            if (shipSelection.ShipCriteria == SpaceCraftSelection.SpaceCraftSelectionMode.SearchNPCName)
            {
                Debug.LogWarning($"{nameof(ProximityMineForceTarget)} action has 'SearchNPCName' selection method, search method can't find object reference in this action. use NPCName option");
            }
        }

        public override void Invoke(Classifier.ClassifierContext context)
        {
            // Stops before any ship is touched when no target is configured.
            if (forcedTarget is null)
            {
                Debug.LogError($"{nameof(ProximityMineForceTarget)} invoked without a forced target.");
                return;
            }

            // The selection is resolved against both the owning classifier data and the context.
            foreach (var targetSc in shipSelection.GetSelection(Owner, context))
            {
                var ships = GameSession.Instance.Ships;
                // A null entry is logged and skipped, and the remaining ships are still processed.
                // The log names the player id when targeting a player, otherwise the environment
                // id, along with the environment's sector coordinates.
                if (targetSc == null)
                {
                    Debug.LogError($"{nameof(ProximityMineForceTarget)} No target in range. target ship: {(IsTargetingPlayer(context) ? GameSession.Player.PlayerId : context.Environment.m_id.m_value.ToString())} sector: ({context.Environment.m_sectorX},{context.Environment.m_sectorY})");
                    continue;
                }

                // The ship's mine AI decides the path: without one the ship self-destructs, with
                // one it is retargeted.
                MineAINpcController mineAi = targetSc.GetMineAI();
                if(mineAi == null)
                {
                    var shipId = targetSc.Identity.ShipID;
                    var forcedTargetObject = forcedTarget.GetFirst(context);
                    var forcedTargetId = forcedTargetObject.m_id.m_value;
                    // Damage intensity sent along with the self-destruct RPC.
                    var dmgIntensity = 10000f;
                    ships.RpcSelfDestruct(shipId, forcedTargetId, dmgIntensity);
                    continue;
                }

                // GetFirst is called separately for the target set and for forceTarget. The flag
                // is set before Spawn is called.
                mineAi.AddTarget(forcedTarget.GetFirst(context));
                mineAi.forceTarget = forcedTarget.GetFirst(context);
                mineAi.DoSpawn = true;
                mineAi.Spawn();
            }
        }

        void IDynamicScenarioLogic.LoadDynamicContent(IScenario scenario)
        {
            forcedTarget.LoadDynamicContent(scenario);
        }
    }
}
