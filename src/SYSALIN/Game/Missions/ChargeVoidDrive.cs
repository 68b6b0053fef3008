/*
 * Passes once the void drive's jump charge reaches full, while turning the cell's levers into a
 * charge rate for the jump system. Run checks the charge at once and then listens for charge
 * changes, and it subscribes to click releases on every lever-interactable entity spawned in the
 * mission cell. Each release counts the levers held down and writes a pulling flag and a rate into
 * voidJumpSystem. End marks the behaviour complete, removes both subscriptions and reports the
 * result to the parent mission.
 */
using System.Collections.Generic;
using SYSALIN.Client.Ship.Interactions;
using SYSALIN.Ship.Modules;
using SYSALIN.Space.SpaceObjects;
using UnityEngine;

namespace SYSALIN.Game.Missions
{
    [System.Serializable]
    public sealed class ChargeVoidDrive : MissionBehaviour
    {
        #region Fields

        public const string CHARGE_VOID_DRIVE_KEYNAME = "behaviour_charge_void_drive_objectivetext";
        public VoidDriveModule voidDriveModule;
        public Gameplay.Ship.VoidJump.VoidJumpSystem voidJumpSystem;
        public List<Lever> chargeLevers;

        #endregion

        #region Properties

        public override string ObjectiveText
        {
            get
            {
                // The localized template receives the current jump charge as a whole-number
                // percentage.
                return string.Format(
                    CHARGE_VOID_DRIVE_KEYNAME.Localize(),
                    SpaceFormat.PercentZeroDecimal(voidDriveModule.JumpCharge)
                );
            }
        }

        #endregion

        public override void Run()
        {
            base.Run();

            // Checking before subscribing lets a drive that is already full pass immediately,
            // since no change event may ever follow.
            OnJumpChargeChanged();
            voidDriveModule.OnJumpChargeChanged += OnJumpChargeChanged;

            // Levers are now ILeverInteractable when we need them to start cycling.
            var targetLevers = parentMission.cell.SpawnedEntities.OfInterface<ILeverInteractable>();

            foreach (var target in targetLevers)
            {
                var lever = (Lever) target;

                lever.ClickEnded += OnLeverClickEnded;
                chargeLevers.Add(lever);
            }
        }

        public override void End(MissionResult result)
        {
            IsMissionComplete = true;

            if (voidDriveModule != null)
                voidDriveModule.OnJumpChargeChanged -= OnJumpChargeChanged;

            if (chargeLevers != null)
            {
                foreach (var lever in chargeLevers)
                {
                    // Unity's bool conversion is false for destroyed objects, so levers gone from
                    // the scene are skipped instead of throwing.
                    if(!lever) continue;
                    lever.ClickEnded -= OnLeverClickEnded;
                }
            }


            parentMission.OnBehaviourEnded(result);
        }

        public void OnJumpChargeChanged()
        {
            // The IsMissionComplete guard stops later charge events from ending the behaviour a
            // second time.
            if (voidDriveModule.JumpCharge >= 1f && IsMissionComplete == false)
                End(MissionResult.PASS);
        }

        public void OnLeverClickEnded()
        {
         
            // While charging is blocked, releases change nothing and the previous flag and rate
            // stay in place.
            if (voidJumpSystem.IsChargeBlocked)
                return;
         
            var leverActiveCount = 0;

            for (var i = 0; i < chargeLevers.Count; i++)
            {
                if (chargeLevers[i].IsDown)
                    leverActiveCount++;
            }

            // Example: with 3 of 4 levers down, IsPulling becomes true; with all 4 down it becomes
            // false. Both cases get the same rate, ChargeLeverRate divided by the seconds-per-day
            // value, and only zero levers down gives a rate of 0.
            var leverCountActiveBool = leverActiveCount == chargeLevers.Count;

            var chargeLeverRate = 0f;

            if (leverActiveCount > 0)
                chargeLeverRate = voidDriveModule.ChargeLeverRate / Gameplay.Loadout.PassiveModules.Modules.Extended.GetSecondsPerDay();

            voidJumpSystem.IsPulling = !leverCountActiveBool;
            voidJumpSystem.Rate.Value = chargeLeverRate;
        }

        public override void CheckCompletionState()
        {
            if (voidDriveModule.JumpCharge >= 1f)
            {
                End(MissionResult.PASS);
            }
        }

        public override IEnumerable<Transform> GetMarkerTargets()
        {
            foreach (var part in voidDriveModule.Parts)
                yield return part.transform;
        }
    }
}
