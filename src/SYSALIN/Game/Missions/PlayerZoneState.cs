/*
 * Tracks whether the local player's current occlusion zone type lies inside or outside a
 * configured set of zone types, and moves the mission behaviour between met and not met to match.
 * CheckCompletionState calls CriteriaMet, which reads the zone type from the player tracker held
 * by GameService. OnPlayerZoneEnter reruns that check whenever a zone event arrives.
 * GetMarkerTargets looks up the transforms of markedZoneType only when it is enumerated, and
 * stores them in markedZoneTransforms.
 */
using System.Collections.Generic;
using SYSALIN.Game.Player;
using SYSALIN.Graphics;
using Code.Utilities.Attributes;
using UnityEngine;

namespace SYSALIN.Game.Missions
{
    [System.Serializable]
    public class PlayerZoneState : MissionBehaviour
    {
        [Code.Utilities.Attributes.BoolToggleButtons("When Inside", "When not Inside")]
        [SerializeField] public bool triggerInside;
        [SerializeField] public List<OcclusionZoneType> targetZones;
        [SerializeField] public OcclusionZoneType markedZoneType;

        public CharacterAtmosphericDataTracker atmosphericDataTracker;

        #region MissionBehaviour

        public List<Transform> markedZoneTransforms;

        public override void Run()
        {
            Debug.LogError("It may be a good idea to re-do how mission tracking for zones works to ensure MP compatibility");
        }

        public override void CheckCompletionState()
        {
            bool isCurrentStateFulfilled = CriteriaMet();

            // Reset runs before Evaluate, so a behaviour that was met and no longer is drops back
            // to unmet. The objective can be lost again, not only won.
            if (IsMet && !isCurrentStateFulfilled)
            {
                Reset();
            }

            if (isCurrentStateFulfilled)
            {
                Evaluate();
            }
        }

        public bool CriteriaMet()
        {
            if (GameService.PlayerCharacterAtmosphericDataTracker == null)
            {
                Debug.LogError("GameService.PlayerCharacterAtmosphericDataTracker is null!");
                // Returning the last IsMet leaves the state as it was when there is no tracker
                // reading, instead of flipping it either way.
                return IsMet;
            }

            if(GameService.PlayerCharacterAtmosphericDataTracker.CurrentOcclusionZoneType < 0)
            {
                Debug.LogError("GameService.PlayerCharacterAtmosphericDataTracker.CurrentOcclusionZoneType is -1!");
                // A negative zone type is handled the same way: it keeps the previous result.
                return IsMet;
            }

            // The toggle set to true yields true when the current zone is in targetZones, and
            // false yields true when it is not.
            return triggerInside == targetZones.Contains(GameService.PlayerCharacterAtmosphericDataTracker.CurrentOcclusionZoneType);
        }

        /// <summary>
        /// Both arguments are ignored, so any zone entry triggers a full recheck from the tracker.
        /// </summary>
        public void OnPlayerZoneEnter(Game.Player.Player localPlayer, string zoneString)
        {
            CheckCompletionState();
        }

        public override IEnumerable<Transform> GetMarkerTargets()
        {

            // The enum name from ToString is the key passed to the manager, so the enum names must
            // match the names the manager expects.
            markedZoneTransforms = GameService.OcclusionZoneManager.GetZoneTransformsByType(markedZoneType.ToString());

            foreach (var childTransform in markedZoneTransforms)
            {
                yield return childTransform;
            }
        }

        #endregion
    }
}
