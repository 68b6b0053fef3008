/*
 * Mission step that is completed while the player ship, or the local player during EVA, is within
 * distanceRequired of any tracked target. Targets come from sector add events whose object
 * definition source guid equals that of objectRequired, and remove events drop them again. Adding
 * or removing a tracked object, or moving one, triggers a fresh check. Completion is recomputed
 * each time and resets to false when no target is in range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SYSALIN.Client.Utils;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Game.Missions
{
    [Serializable]
    public class FlyToPoint : MissionBehaviour
    {
        [SerializeField] public CsObjectReference objectRequired;
        [SerializeField] public float distanceRequired;
        [SerializeField] public bool checkEVAPlayers;
        /// <summary>
        /// Filled only by OnAdd and emptied by OnRemove; the Contains test keeps duplicates out.
        /// </summary>
        public readonly List<IOrbitObject> _targetObjects = new List<IOrbitObject>();

        public override float UpdateInterval => 0;
        
        public override void Run()
        {
            base.Run();
   
            GameSystem.EventManager.BeginListening<GameSessionSector, OrbitObject>(EventId.OnSectorObjectAdded, OnAdd);
            GameSystem.EventManager.BeginListening<GameSessionSector, OrbitObject>(EventId.OnSectorObjectRemoved, OnRemove);
            
            // Move events lead to a check only for tracked objects.
            GameSystem.EventManager.BeginListening<OrbitObject, GameSessionSector>(CsEvent.SectorObjectMoving, OnMove);

            CheckCompletionState();
        }
        
        /// <summary>
        /// The sector argument is not used; the IOrbitObject overloads below do the work.
        /// </summary>
        public void OnAdd(GameSessionSector a, OrbitObject orbitObj)
        {
            OnAdd(orbitObj);
        }
        
        public void OnRemove(GameSessionSector a, OrbitObject orbitObj)
        {
            OnRemove(orbitObj);
        }
        
        public void OnMove(OrbitObject orbitObj, GameSessionSector a)
        {
            if (_targetObjects.Contains(orbitObj))
            {
                CheckCompletionState();
            }
        }

        public void OnAdd(IOrbitObject orbitObj)
        {
            if(!Enabled)
                return;

            AbstractCloneStarObject requiredObject = objectRequired.LinkedObject;
            OrbitObject orbitObject = orbitObj as OrbitObject;
            if (requiredObject == null || orbitObject == null)
                return;

            // Only objects whose definition source guid equals the required object's guid are
            // tracked.
            if (orbitObject.definition.Source.Guid == requiredObject.GetGuid() && !_targetObjects.Contains(orbitObj))
            {
                _targetObjects.Add(orbitObj);
                CheckCompletionState();
            }
        }
        public void OnRemove(IOrbitObject orbitObj)
        {
            if(!Enabled)
                return;

            if (_targetObjects.Contains(orbitObj))
            {
                _targetObjects.Remove(orbitObj);
                CheckCompletionState();
            }
        }

        public override IEnumerable<Transform> GetMarkerTargets()
        {
            foreach (IOrbitObject orbitObject in _targetObjects)
            {
                // Targets without a root transform get no marker.
                if(orbitObject.Root == null)
                    continue;
                
                yield return orbitObject.Root;
            }
        }

        public override void CheckCompletionState()
        {
            if (!Enabled)
                return;

            bool anyEvaPlayers = false;

            if (checkEVAPlayers)
            {
                // EVA here means at least one airlock has a player inside.
                var evaPlayers = PlayerControlledShip.LocalPlayerShip.Airlocks.Select(s => s.PlayerInside).Where(p => p != null);

                anyEvaPlayers = evaPlayers.Any();
            }
            
            foreach (IOrbitObject orbitObject in _targetObjects)
            {
                OrbitObject target = orbitObject as OrbitObject;
                if (target == null)
                    continue;

                Vector3 targetPosition = target.transform.position;

                // Example: with distanceRequired 50, a target at (30, 40, 0) and the ship at the
                // origin are 50 apart. That counts as in range because the test is <=.
                if (IsPlayerShipWithinTargetRange(targetPosition) || (anyEvaPlayers && IsEvaPlayersWithinTargetRange(targetPosition)))
                {
                    Completed = true;
                    return;
                }
            }

            Completed = false;
        }

        public bool IsPlayerShipWithinTargetRange(Vector3 targetPosition)
        {
            Vector3 shipPosition = PlayerControlledShip.LocalPlayerShip.transform.position;
            float distance = (targetPosition - shipPosition).magnitude;
            
            return distance <= distanceRequired;
        }
        
        public bool IsEvaPlayersWithinTargetRange(Vector3 targetPosition)
        {
            // Measures from the local player's own position, which is what counts during EVA.
            Vector3 shipPosition = Player.LocalPlayer.Instance.transform.position;
            float distance = (targetPosition - shipPosition).magnitude;
            
            return distance <= distanceRequired;
        }
    }
}
