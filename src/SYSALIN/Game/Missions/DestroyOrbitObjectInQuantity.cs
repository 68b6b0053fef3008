/*
 * Destroy step that keeps a persisted count of matching objects leaving the watched sector. Run
 * restores the needed and destroyed counts from session data, then listens for objects entering
 * the sector and for jumps. Every counted removal is saved back and announced as a mission action.
 * The completion test itself is inherited unless a subclass overrides it.
 */
using System;
using SYSALIN.Client.Utils;
using SYSALIN.Space;
using Gameplay.NPC.AI;
using UnityEngine;

namespace SYSALIN.Game.Missions
{
    [Serializable]
    public class DestroyOrbitObjectInQuantity : DestroyOrbitObject
    {
        [SerializeField] public bool destroyRemainingToComplete;
        [SerializeField] public int quantityToComplete;
        [SerializeField] public bool failOnJumpEscape;
        [NonSerialized] public int NeededCount;
        [NonSerialized] public int DestroyedCount;

        public override void Run()
        {
            base.Run();

            if (MissionSector != null)
                MissionSector.SectorOrbitObjectAdded += OnSectorSpaceObjectAdded;

            DataUtils.MethodAction(DataUtils.GetObjectPropertyValue(Missions.Actions, "NeededCount", "0"), ref NeededCount);
            // A stored negative count is made positive, and zero falls back to quantityToComplete.
            // For example, a stored 0 with quantityToComplete 5 needs 5 kills.
            NeededCount = Mathf.Abs(NeededCount);
            if (NeededCount == 0)
                NeededCount = quantityToComplete;
            DataUtils.MethodAction(DataUtils.GetObjectPropertyValue(Missions.Actions, "DestroyedCount", "0"), ref DestroyedCount);

            GameSystem.EventManager.BeginListening<VoidJumpInstanceData>(EventId.OnJumped, OnImpulseJumperStateChanged);
        }

        public void OnSectorSpaceObjectAdded(GameSessionSector sector, OrbitObject orbitObject)
        {
            if(!Enabled)
                return;

            if (GetTargets().Contains(orbitObject))
            {
                CheckCompletionState();
            }
        }

        public void OnImpulseJumperStateChanged(VoidJumpInstanceData jumpInstanceData)
        {
            // A jump by a player-owned craft fails the mission when failOnJumpEscape is set; a
            // completion check follows in every case.
            if(failOnJumpEscape && jumpInstanceData.ImpulseJumper.SpaceCraft.source.IsPlayer)
            {
                Failed = true;
                
            }
            CheckCompletionState();
        }
        
        public override void OnSectorSpaceObjectRemoved(GameSessionSector sector, OrbitObject orbitObject)
        {
            if(!Enabled)
                return;

            if (GetTargets().Contains(orbitObject))
            {
                // A target that is not yet destroyed is destroyed here, so any matching object
                // leaving the sector counts as a kill.
                if (orbitObject != null && !orbitObject.IsDestroyed)
                    orbitObject.Destroy(true);

                DestroyedCount++;
                
                // Saving after each increment lets a later Run restore progress from session data.
                ObjectRequired.LinkedObject.SetSessionData(Missions.Actions, "DestroyedCount", DestroyedCount.ToString());

                GameSystem.EventManager.TriggerEvent(EventId.OnMissionAction, this);
                
                CheckCompletionState();
            }
        }
    }
}
