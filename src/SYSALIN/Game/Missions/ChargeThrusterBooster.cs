using System.Collections.Generic;
using SYSALIN.Client.Ship.Interactions;
using SYSALIN.Ship.Modules;
using SYSALIN.Space.SpaceObjects;
using UnityEngine;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// Objective that passes once all four thruster booster levers in the mission cell are down,
    /// and fails if one is raised again after it has ended.
    /// </summary>
    [System.Serializable]
    public sealed class ChargeThrusterBooster : MissionBehaviour
    {
        #region Fields

        public List<Lever> thrusterBoosterLevers;

        #endregion

        
        public override void Run()
        {
            base.Run();

            // Levers are now ILeverInteractable when we need them to start cycling.
            var targetLevers = parentMission.cell.SpawnedEntities.OfInterface<ILeverInteractable>();

            // The list is rebuilt on each Run, so levers from an earlier run are dropped, though
            // their handlers are not unsubscribed here.
            thrusterBoosterLevers = new List<Lever>();

            // The cast throws if a spawned ILeverInteractable is not a Lever.
            foreach (var target in targetLevers)
                AddLever((Lever) target);

            // Checks once straight away so levers that are already down pass without waiting for a
            // change event.
            OnLeverChanged(0f);
        }

        public void AddLever(Lever lever)
        {
            lever.OnChanged += OnLeverChanged;
            thrusterBoosterLevers.Add(lever);
        }

        public void OnLeverChanged(float f)
        {
            // A pass ends the behaviour, which sets IsMissionComplete, so a later lever change
            // that leaves them not all down reaches the FAIL branch.
            if (IsAllLeversPulled())
            {
                End(MissionResult.PASS);
            }
            else if (IsMissionComplete)
            {
                // If a lever reverts after we're in a victory state we open the evacuation.
                End(MissionResult.FAIL);
            }
        }
        
        public override void CheckCompletionState()
        {
            if (IsAllLeversPulled())
            {
                End(MissionResult.PASS);
            }
        }

        public override IEnumerable<Transform> GetMarkerTargets()
        {
            if (thrusterBoosterLevers != null)
            {
                foreach (var lever in thrusterBoosterLevers)
                {
                    yield return lever.transform;
                }
            }
        }
        /// <summary>
        /// Ends the objective and, unless it passed, unhooks from every lever that still exists; the
        /// null check skips destroyed Unity objects.
        /// </summary>
        public override void End(MissionResult result)
        {
            IsMissionComplete = true;

            if (thrusterBoosterLevers != null && result != MissionResult.PASS)
            {
                foreach (var lever in thrusterBoosterLevers)
                {
                    if(!lever) continue;
                    lever.OnChanged -= OnLeverChanged;
                }
            }
            
            
            parentMission.OnBehaviourEnded(result);
        }

        /// <summary>
        /// Returns true if there are 4 valid levers and we've pulled all of them.
        /// </summary>
        public bool IsAllLeversPulled()
        {
            // Any count other than four, whether three or five, never passes.
            if (thrusterBoosterLevers.Count != 4) return false;

            return thrusterBoosterLevers[0].IsDown &&
                   thrusterBoosterLevers[1].IsDown &&
                   thrusterBoosterLevers[2].IsDown &&
                   thrusterBoosterLevers[3].IsDown;
        }
    }
}
