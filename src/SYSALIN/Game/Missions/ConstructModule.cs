/*
 * Passes once a chosen module or composite weapon reaches the mission's cell, whether it is
 * carried in or installed there. The target is either a module asset id in moduleTarget or a
 * composite weapon name in weaponDataTarget. Carryables and installed modules are matched by
 * separate checks. OnCarrierPayloadChange and OnModuleAdded end with a pass on a match, and
 * CheckCompletionState scans the modules already in the cell. Run adds no subscriptions of its
 * own, so those handlers act only when something calls them.
 */
using System.Collections.Generic;
using System.Linq;
using Code.Utilities.Attributes;
using SYSALIN.Client.Utils;
using SYSALIN.Game.SpaceObjects;
using Gameplay.Carryables;
using Gameplay.CompositeWeapons;
using SYSALIN.Objects;
using SYSALIN.Space;
using SYSALIN.Space.SpaceObjects;
using SYSALIN.Ship.Modules;
using SYSALIN.Ship.Object;
using Sirenix.OdinInspector;
using UnityEngine;

namespace SYSALIN.Game.Missions
{
    [System.Serializable]
    public class ConstructModule : MissionBehaviour
    {
        #region Fields

        [SerializeField, BoolToggleButtons("Normal Module", "CompositeWeapon")]
        public bool IsNormalModule;

        [SerializeField]
        public CsObjectReference moduleTarget;

        [SerializeField]
        public CompositeWeaponData weaponDataTarget;

        #endregion
        
        public override void Run()
        {
            base.Run();
        }
        
        /// <summary>
        /// Returns true if the carryable is the module or composite weapon we are expecting to be placed.
        /// </summary>
        public bool IsTargetCarryable(CarryableObject carryable)
        {
            // The carryable check chooses its branch by whether moduleTarget holds a value,
            // whereas IsTargetModule chooses by IsNormalModule.
            if (moduleTarget.HasValue())
            {
                var targetAssetId = (string) moduleTarget.Value;

                return carryable.AssetId == targetAssetId;
            }
            else
            {
                // Only composite weapon build boxes can match in this branch, and they are
                // compared by weapon name alone.
                CompositeWeaponBuildBox weapon = carryable as CompositeWeaponBuildBox;

                if (weapon == null)
                    return false;

                if(weapon.GetCompositeWeaponData().WeaponName == weaponDataTarget.WeaponName)
                    return true;

                return false;

            }
        }
        
        public bool IsTargetModule(CellModule module)
        {
            // In normal mode the module's asset id must equal the id stored in moduleTarget.
            // Otherwise the module must be a composite weapon module with the target weapon name.
            if (IsNormalModule)
            {
                var targetAssetId = (string)moduleTarget.Value;
                return module.ConstModule.AssetId == targetAssetId;
            }
            else
            {
                
                CompositeWeaponModule weaponModule = module as CompositeWeaponModule;

                if (weaponModule == null)
                    return false;

                if (weaponModule.WeaponData.WeaponName == weaponDataTarget.WeaponName)
                    return true;

                return false;
            }
        }
        
        /// <summary>
        /// Check to see if we carried into our cell the required module weapon or module setup.
        /// </summary>
        public void OnCarrierPayloadChange(ICarrier carrier, CarryableObject carryable)
        {
            // Only the carryable passed in is tested; the non-empty check just skips changes that
            // leave the carrier holding nothing.
            if (!carrier.Carryables.IsNullOrEmpty())
            {
                if (IsTargetCarryable(carryable))
                    End(MissionResult.PASS);
            }
        }

        /// <summary>
        /// Modules added anywhere on the craft are ignored unless they appear in this cell's module
        /// list.
        /// </summary>
        public void OnModuleAdded(ISpaceCraft spaceCraft, CellModule module)
        {
            // This checks that the new module belongs to this cell.
            if (parentMission.cell.CellData.GetModules().IsNullOrEmpty() == false
                && parentMission.cell.CellData.GetModules().Contains(module))
            {
                if(IsTargetModule(module))
                    End(MissionResult.PASS);
            }
        }


        /// <summary>
        /// Removing a module does not undo a pass.
        /// </summary>
        public void OnModuleRemoved(ISpaceCraft spaceCraft, CellModule module)
        {
        }
        
        /// <summary>
        /// This covers targets that were installed before the behaviour started listening.
        /// </summary>
        public override void CheckCompletionState()
        {
            Cell cell = parentMission.cell;
            
            if (cell.CellData.GetModules().IsNullOrEmpty() == false)
            {
                foreach (var module in cell.CellData.GetModules())
                {
                    if(IsTargetModule(module))
                        End(MissionResult.PASS);
                }
            }
        }

        public override IEnumerable<Transform> GetMarkerTargets()
        {
            // With no spawn point there are no markers. Otherwise each matching carryable waiting
            // at the spawn point is marked.
            if (parentMission.spawnPoint != null)
            {
                foreach (var carried in parentMission.spawnPoint.CarryableList)
                {
                    if (IsTargetCarryable(carried))
                        yield return carried.transform;
                }
            }
        }
    }
}
