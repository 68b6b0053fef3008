/*
 * Defends a set of tracked orbit objects and ends the behaviour by how many are left compared with
 * minimumToComplete. Run subscribes to the sector's destruction events, and tracked objects that
 * are destroyed leave the list. Every hit-point change is first forwarded to HitPointsChanged
 * listeners and then triggers an evaluation. The code in this class only ever removes entries from
 * _trackedOrbitObjects.
 */
using System;
using System.Collections.Generic;
using Code.Utilities.Attributes;
using SYSALIN.Client.Utils;
using UnityEngine;

using SYSALIN.Space;
using SYSALIN.Space.SpaceObjects;
using SYSALIN.Game.SpaceObjects;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// BehDefendOrbitObject
    /// </summary>
    [System.Serializable]
    public class DefendOrbitObject : MissionBehaviour, IMissionEmphasizedUIElement
    {
        #region Fields

        [SerializeField]
        public CsObjectReference objectRequired;

        [SerializeField]
        public int minimumToComplete;

        [SerializeField, BoolToggleButtons("Can Fail On Start", "Can't Fail On Start")]
        public  bool canFailOnStart;

        [SerializeField, BoolToggleButtons("Completed above Minimum", "Active above Minimum")]
        public  bool completedWhenAboveMinimum;

        public List<OrbitObject> _trackedOrbitObjects = new List<OrbitObject>();

        [SerializeField]
        public BehaviourDisplayTypes behDisplayTypes;

        #endregion

        public BehaviourDisplayTypes BehDisplayTypes => behDisplayTypes;

        public Action<OrbitObject> _hitPointsChanged;
        public Action<OrbitObject> HitPointsChanged
        {
            get { return _hitPointsChanged; }
            set { _hitPointsChanged = value; }
        }

        public override void Run()
        {
            base.Run();
            GameSessionSector.Sector.AddListener_OnSpaceObjectDestroyed(OnSpaceObjectDestroyed);
        }
        public List<OrbitObject> GetTrackedOrbitObjects()
        {
            return _trackedOrbitObjects;
        }

        public void RemoveTrackedOrbitObjects(OrbitObject orbitObject)
        {
            // Unsubscribing first means a removed object can no longer trigger an evaluation.
            orbitObject.OnHitPointsChanged -= OnHitPointsChanged;
            _trackedOrbitObjects.Remove(orbitObject);
        }

        public void OnSpaceObjectDestroyed(IOrbitObject destroyedObject, GameSessionSector sector)
        {
            // Destroyed objects that are not OrbitObject instances, or are not tracked, are
            // ignored.
            if (destroyedObject is OrbitObject orbitObject && _trackedOrbitObjects.Contains(orbitObject))
                _trackedOrbitObjects.Remove(orbitObject);
        }
        
        public void OnHitPointsChanged(IDamageable orbitObject, float value)
        {
            // The cast gives null for damageables that are not OrbitObject, and listeners receive
            // that null.
            HitPointsChanged?.Invoke(orbitObject as OrbitObject);

            if (completedWhenAboveMinimum)
            {
                // Example with minimumToComplete 2: 3 tracked objects pass, while 2 tracked
                // objects fail.
                if (_trackedOrbitObjects.Count > minimumToComplete)
                    End(MissionResult.PASS);
                else
                    End(MissionResult.FAIL);
            }
            else
            {
                // Example with minimumToComplete 2: 2 remaining objects fail, while 3 keep the
                // behaviour running.
                if (_trackedOrbitObjects.Count <= minimumToComplete)
                    End(MissionResult.FAIL);
            }
        }
        
        /// <summary>
        /// Notifies listeners without evaluating the count.
        /// </summary>
        public void UpdateHitPointsLeft(IDamageable orbitObject)
        {
            HitPointsChanged?.Invoke(orbitObject as OrbitObject);
        }

        public override IEnumerable<Transform> GetMarkerTargets()
        {
            foreach (var spaceObject in _trackedOrbitObjects)
                yield return spaceObject.transform;
        }
    }
}
