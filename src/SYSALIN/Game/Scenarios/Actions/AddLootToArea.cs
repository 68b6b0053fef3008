/*
 * Spawns generated loot into a sector chosen by the configured mode. Invoke reads the referenced
 * area's world position and rolls loot from the loot table entries. It selects one sector through
 * SectorSelectionModeExtensions.SelectSector and spawns each rolled item there as a collectable.
 * LoadDynamicContent lets the dynamic sector load against the scenario, and the Specific mode
 * returns that sector as it stands when Invoke runs.
 */
using System;
using System.Collections.Generic;
using Client;
using SYSALIN.Space;
using SYSALIN.Client;
using SYSALIN.Game.SpaceObjects.Controllers;
using SYSALIN.Utils;
using SYSALIN.Client.UI;
using SYSALIN.Galaxy;
using ResourceAssets;
using UnityEngine;
using Cinemachine;
using SYSALIN.Game.Missions;
using Code.Gameplay;
using Code.Utilities.Attributes;
using FMODUnity;
using Gameplay;
using Gameplay.Loot;
using UnityEngine.Localization;
using SYSALIN.Game.Player;

namespace SYSALIN.Game.Scenarios.Actions
{
    [Serializable]
    public abstract class AddLootToArea : AbstractScenarioClassifierAction, IDynamicScenarioLogic
    {
        [SerializeField]
        public List<LootTableEntry> lootToSpawn;


        [SerializeField]
        [CloneStarObjectPicker]
        public CloneStarObjectRef areaRef;

        public SectorSelectionMode sectorCriteria;
        public DynamicSector dynamicSector;

        public override void Invoke(Classifier.ClassifierContext context)
        {
            var area = areaRef.Asset;
            
            var position = area.transform.position;
            var loot = LootTable.GenerateLoot(lootToSpawn);
            var lc = LootController.Instance;
            
            // The sector is picked once per invoke, so all items share it. The Executor and
            // fallback modes can yield null.
            var sc = sectorCriteria.SelectSector(context, dynamicSector);
            foreach (var l in loot)
            {
                // Every item gets the same spawn position, the area's world position, with no
                // offset or spread added here.
                lc.SpawnCollectableObject(sc, l, position);
            }
        }

        void IDynamicScenarioLogic.LoadDynamicContent(IScenario scenario)
        {
            dynamicSector.LoadDynamicContent(scenario);
        }
    }
}
