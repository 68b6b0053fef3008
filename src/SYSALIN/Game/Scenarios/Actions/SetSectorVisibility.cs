/*
 * Scenario action that sets a sector's visibility for the player of the context environment. The
 * sector is held as a DynamicSector, which LoadDynamicContent loads against the scenario. Invoke
 * logs an error and stops if that sector is still null.
 */
using System;
using SYSALIN.Galaxy;
using SYSALIN.Space;
using Code.Utilities.Attributes;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
    [Serializable]
    public class SetSectorVisibility : AbstractScenarioClassifierAction, IDynamicScenarioLogic
    {
        public DynamicSector dynamicSector;
        public SectorVisibility visibility;

        /// <summary>
        /// Wraps the given session sector so that it can be serialized and loaded later.
        /// </summary>
        public SetSectorVisibility(GameSessionSector sector, SectorVisibility visibility)
        {
            dynamicSector = new DynamicSector(sector);
            this.visibility = visibility;
        }

        #region Overrides of Scenario.Action
        public override void Invoke(Classifier.ClassifierContext context)
        {
            var sector = dynamicSector.sector;
            // A dynamic sector that did not resolve stops the invoke with an error, and no
            // visibility changes.
            if (sector == null)
            {
                Debug.LogError($"Trying to update with invalid sector {dynamicSector}");
                return;
            }
            
            // Only the environment's player is affected, not all players in the session.
            sector.SetVisibilityForPlayer(visibility, context.Environment.m_player);
        }

        public override string GetDescription()
        {
            return $"<b>Set Visibility</b> {dynamicSector.sector}: {visibility}";
        }
        #endregion

        void IDynamicScenarioLogic.LoadDynamicContent(IScenario scenario)
        {
            dynamicSector.LoadDynamicContent(scenario);
        }
    }
}
