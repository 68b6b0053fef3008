/*
 * Sets print and recycle availability on every FabricatorModule in the simulation from one flag
 * set, so both capabilities are written on each call.
 */
using SYSALIN.Client.Utils;
using Code.Utilities;
using System;
using SYSALIN.Ship.Modules;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
    [Serializable]
    public class SetFabricatorState : AbstractScenarioClassifierAction
    {
        [Serializable]
        [Flags]
        public enum FabricationFlags: byte
        {
            CanPrint = 1 << 0,
            CanRecycle = 1 << 1,
        }
        
        [SerializeField] public FabricationFlags fabricationFlags;
        
        public override void Invoke(Classifier.ClassifierContext context)
        {
            // Each bit is tested on its own: a value of 0 turns both off, and CanPrint |
            // CanRecycle (3) turns both on.
            bool canPrint = (fabricationFlags & FabricationFlags.CanPrint) != 0;
            bool canRecycle = (fabricationFlags & FabricationFlags.CanRecycle) != 0;
            
            foreach (FabricatorModule fabricatorModule in Simulation.GetAll<FabricatorModule>())
            {
                fabricatorModule.SetFabricationAvailability(FabricationType.Print, canPrint);
                fabricatorModule.SetFabricationAvailability(FabricationType.Recycle, canRecycle);
            }
        }
    }
}
