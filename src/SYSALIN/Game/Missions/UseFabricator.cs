/*
 * Completes an objective for using a fabricator module, either to fabricate or to recycle, as set
 * by fabricationAction. Run picks the first tagged FabricatorModule that has factory logic and
 * caches that logic and the module's Tablet screen transform. It also subscribes to the printer
 * state and to the recycler's carryable and state events. End removes these subscriptions and
 * exits station fabricator mode. Fabricate completes when the printer reaches Ready. Recycle
 * completes when the recycler deactivates, or while it is activating with a payload.
 */
using System;
using System.Collections.Generic;
using Client.Utils;
using SYSALIN.Client.Utils;
using SYSALIN.Ship.Modules;
using SYSALIN.Objects;
using Code.Utilities.Attributes;
using Gameplay.Factory;
using UnityEngine;

namespace SYSALIN.Game.Missions
{
    [Serializable]
    public class UseFabricator : MissionBehaviour
    {
        [SerializeField]
        public FabricationAction fabricationAction = FabricationAction.Fabricate;
        
        [SerializeField]
        public CsObjectReference targetCarryable;

        // holds the final module in FabricatorModule
        public FabricatorModule _factoryModule;

        public CarryableFactoryLogic _factoryLogic;

        public Transform _fabricatorScreenTransform;
        
        [Serializable]
        public enum FabricationAction
        {
            Fabricate,
            Recycle,
        }

        public override void Run()
        {
            // Takes the first module accepted by CheckAllFabricatorModules; the lines below read
            // its logic, screen and recycler.
            _factoryModule = targetCarryable.GameObjectsWithTag<FabricatorModule>().Find(CheckAllFabricatorModules);

            _factoryLogic = _factoryModule.FactoryLogic;
            _factoryLogic.ReelStateChangedEvent += OnPrinterStateChanged;

            // The screen is found by the child name Tablet and serves both as the marker and as
            // the target for station fabricator mode.
            _fabricatorScreenTransform = _factoryModule.transform.FindInHeirarchy("Tablet");

            _factoryModule.carryableRecycler.MissionCarryableChangedEvent += OnRecyclerCarryableChanged;
            _factoryModule.carryableRecycler.RecycleStateChangedEvent += OnRecyclerStateChanged;
        }

        /// <summary>
        /// Accepts a fabricator module that is present and has its print logic, which Run hooks
        /// right after the choice.
        /// </summary>
        public bool CheckAllFabricatorModules(FabricatorModule module)
        {
            return module != null && module.FactoryLogic != null;
        }

        public void OnPrinterStateChanged(CarryableFactoryProcessState state)
        {
            switch (state)
            {
                case CarryableFactoryProcessState.Printing:
                    break;
                case CarryableFactoryProcessState.Ready:
                    if (fabricationAction == FabricationAction.Fabricate)
                    {
                        Complete();
                    }
                    else
                    {
                        // In Recycle mode a finished print does not complete the objective; it
                        // moves the player into station fabricator mode at the screen instead.
                        Location.PlayerLocationAnalyzer.Instance.EnterStationFabricatorMode(_fabricatorScreenTransform);
                    }
                    break;
                case CarryableFactoryProcessState.Waiting:
                    break;
            }
        }

        /// <summary>
        /// Set by OnRecyclerCarryableChanged; true while the recycler reports a non-null carryable.
        /// </summary>
        public bool _recyclerHasPayload;
        
        public void OnRecyclerCarryableChanged(CarryableObject carryable)
        {
            _recyclerHasPayload = carryable != null;
            
            CheckRecyclerPayload();
        }

        /// <summary>
        /// Example: in Recycle mode with state Activating, CarryablesInTank at 0 and a carryable
        /// just set, the first clause fails and the second completes.
        /// </summary>
        public void CheckRecyclerPayload()
        {
            // Completes in recycle mode while the recycler is activating with a payload present,
            // either tank contents or a carryable set.
            if ((fabricationAction == FabricationAction.Recycle
                && _factoryModule.carryableRecycler.State == CarryableFactoryProcessState.Activating
                && _factoryModule.carryableRecycler.CarryablesInTank >= 1)
                || (fabricationAction == FabricationAction.Recycle && _recyclerHasPayload
                && _factoryModule.carryableRecycler.State == CarryableFactoryProcessState.Activating))
            {
                Complete();
            }
        } 
        
        public void OnRecyclerStateChanged(CarryableFactoryProcessState state)
        {            
            switch (state)
            {
                case CarryableFactoryProcessState.Activating:
                    break;
                case CarryableFactoryProcessState.Deactivating:
                    // Deactivating completes Recycle whether or not a payload was seen.
                    if (fabricationAction == FabricationAction.Recycle)
                    {
                        Complete();
                    }
                    break;
            }
        }

        /// <summary>
        /// Unhooks what Run hooked and always exits station fabricator mode, even when this
        /// objective never entered it.
        /// </summary>
        public override void End(MissionResult result)
        {
            if (_factoryLogic != null)
            {
                _factoryLogic.ReelStateChangedEvent -= OnPrinterStateChanged;
            }

            _factoryModule.carryableRecycler.MissionCarryableChangedEvent -= OnRecyclerCarryableChanged;
            _factoryModule.carryableRecycler.RecycleStateChangedEvent -= OnRecyclerStateChanged;

            Location.PlayerLocationAnalyzer.Instance.ExitStationFabricatorMode();
        }

        public override IEnumerable<Transform> GetMarkerTargets()
        {
            // Yields nothing when Run found no Tablet child.
            if (_fabricatorScreenTransform != null)
            {
                yield return _fabricatorScreenTransform;
            }
        }
    }
}
