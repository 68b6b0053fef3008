using System;
using System.Collections.Generic;
using Client;
using SYSALIN.Space;
using SYSALIN.Client;
using SYSALIN.Game.Port;
using SYSALIN.Game.SpaceObjects.Controllers;
using SYSALIN.Game.Ships;
using CG.Ports;
using CG.Ships.Pirates;
using SYSALIN.Utils;
using CG.Ships.NPC.Factions;
using DesignTime.NPCs;
using SYSALIN.Client.UI;
using SYSALIN.Galaxy;
using ResourceAssets;
using UnityEngine;
using ScriptableObjectVariables;
using CG.Loot;
using Cinemachine;
using SYSALIN.Client.UI.Helpers;
using SYSALIN.Game.Controllers;
using SYSALIN.Game.Missions;
using SYSALIN.Game.Ships.Presets;
using CG.Sound;
using CGP.Collision;
using CGS;
using Client.UI.Elements;
using Code.Gameplay;
using Code.Gameplay.Portraits;
using Code.Gameplay.Rewards;
using Code.Utilities.Attributes;
using Code.Utilities.Loading;
using DesignTime.NPCs.Data;
using FMODUnity;
using Gameplay;
using Gameplay.Loot;
using Gameplay.Stat;
using HighlightSystem;
using UnityEngine.Localization;
using Client.Networking;
using SYSALIN.Game.Player;
using SYSALIN.Game.Ships.Presets.Enums;
using SYSALIN.Game.Ships.Presets.Rarity;
using TW.Loot;
using CG.Weapons;
using SYSALIN.Game.Scenarios.Actions.Serialization;
using CG.Status;

namespace SYSALIN.Game.Scenarios.Actions
{
    /// <summary>
    /// Base for actions that roll a loot table and drop every generated item at the position of a
    /// chosen area object, in the chosen sector.
    /// </summary>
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
            
            // Every item spawns at the same world position, the area object's transform position;
            // no spread is applied here.
            var position = area.ObjectData.transform.position;
            var loot = LootTable.GenerateLoot(lootToSpawn);
            var lc = LootController.Instance;
            
            // The sector comes from the selection mode and can be null, for example in Executor
            // mode when the trigger has no SectorInhabitant.
            var sc = sectorCriteria.SelectSector(context, dynamicSector);
            foreach (var l in loot)
            {
                lc.SpawnCollectableObject(sc, l, position);
            }
        }

        /// <summary>
        /// The dynamic sector must be resolved here, otherwise Specific mode has no sector to
        /// return.
        /// </summary>
        void IDynamicScenarioLogic.LoadDynamicContent(IScenario scenario)
        {
            dynamicSector.LoadDynamicContent(scenario);
        }
    }
}
