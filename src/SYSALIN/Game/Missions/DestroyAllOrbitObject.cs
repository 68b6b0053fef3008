/*
 * Tracks the orbit objects added to missionSector whose NetworkId equals objectRequired.Id and
 * passes once none remain. An object leaves the list when it is killed or removed from the sector.
 * CheckCompletionState passes on an empty list, which also holds before any match has been added.
 * GetTargets and CurrentTargets expose the current set to callers.
 */
using System.Collections.Generic;
using SYSALIN.Client.Utils;
using SYSALIN.Game;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Space;
using SYSALIN.Space.SpaceObjects;
using UnityEngine;
namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// BehDestroyGameObject
    /// </summary>
    [System.Serializable]
    public class DestroyAllOrbitObject : MissionBehaviour, IMissionEmphasizedUIElement
    {
        #region Fields

        [SerializeField]
        public CsObjectReference objectRequired;

        [SerializeField]
        public bool markerRequiresScan;

        public GameSessionSector missionSector;

        public readonly List<IOrbitObject> _spaceObjectTargets = new List<IOrbitObject>();
        
        [SerializeField]
        public BehaviourDisplayTypes behDisplayTypes;
        #endregion

        public int CurrentTargets => _spaceObjectTargets.Count;

        public BehaviourDisplayTypes BehDisplayTypes => behDisplayTypes;

        public override void Run()
        {
            base.Run();

            missionSector.SectorOrbitObjectAdded += OnSpaceObjectAdded;
            missionSector.SectorOrbitObjectRemoved += OnSpaceObjectRemoved;
        }
        
        public void OnSpaceObjectAdded(GameSessionSector sector, OrbitObject orbitObject)
        {
            // The Contains guard keeps an object that is added again from being listed twice or
            // getting a second kill listener.
            if (!_spaceObjectTargets.Contains(orbitObject) && orbitObject.NetworkId == objectRequired.Id)
            {
                // The kill listener removes this same object, so killed targets stop counting
                // toward completion.
                orbitObject.AddListener_OnKilled((faction, attacker) => _spaceObjectTargets.Remove(orbitObject));
                _spaceObjectTargets.Add(orbitObject);
            }
        }

        public void OnSpaceObjectRemoved(GameSessionSector gameSessionSector, OrbitObject orbitObject)
        {
            // Removal from the sector drops the target even when it was never killed.
            if (_spaceObjectTargets.Contains(orbitObject))
                _spaceObjectTargets.Remove(orbitObject);
        }

        public override IEnumerable<Transform> GetMarkerTargets()
        {
            foreach (var orbitObject in _spaceObjectTargets)
                yield return orbitObject.OrbitObject.transform;
        }

        public override void CheckCompletionState()
        {
            if (_spaceObjectTargets.Count == 0)
                End(MissionResult.PASS);
        }

        /// <summary>
        /// Builds a new list on every call, so callers that change it do not alter the tracked
        /// targets.
        /// </summary>
        public List<OrbitObject> GetTargets()
        {
            var orbitObjects = new List<OrbitObject>();
            
            foreach (var spaceObject in _spaceObjectTargets)
                orbitObjects.Add(spaceObject.OrbitObject);

            return orbitObjects;
        }
    }
}
