/*
 * Tracks every orbit object of one faction that is added to missionSector and passes once none of
 * them remain. Run needs missionSector to be set, since it subscribes to that sector's destruction
 * and added events. Targets leave the list when they are destroyed in the sector or killed.
 * CheckCompletionState passes whenever the list is empty, including before any target has been
 * added.
 */
using System.Collections.Generic;

using SYSALIN.Game.SpaceObjects;
using SYSALIN.Space;
using SYSALIN.Space.SpaceObjects;
using UnityEngine;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// BehDestroyAllFactionObjects
    /// </summary>
    [System.Serializable]
    public class DestroyAllFactionOrbitObjects : MissionBehaviour
    {
        #region Fields

        public int factionId;

        [SerializeField]
        public bool markerRequiresScan;

        public readonly List<IOrbitObject> targetObjects = new List<IOrbitObject>();
        public GameSessionSector missionSector;
        #endregion

        //******************************************************************************
        // PUBLIC
        //******************************************************************************
        public override void Run()
        {
            base.Run();
            missionSector.AddListener_OnSpaceObjectDestroyed(OnSpaceObjectDestroyed);
            missionSector.SectorOrbitObjectAdded += OnSpaceObjectAdded;
        }
        
        public void OnSpaceObjectAdded(GameSessionSector sector, IOrbitObject orbitObject)
        {
            // A null object, an object without a faction, or one of another faction is not
            // tracked.
            if (orbitObject == null || orbitObject.Faction == null || orbitObject.Faction != factionId)
                return;
            
            targetObjects.Add(orbitObject);
            // The lambda captures this object, so a kill removes exactly this entry. Objects
            // without an OrbitObject get no kill listener and leave the list only through sector
            // destruction.
            orbitObject.OrbitObject?.AddListener_OnKilled((faction, attacker) => { OnSpaceObjectDestroyed(orbitObject, missionSector); });
        }

        public void OnSpaceObjectDestroyed(IOrbitObject orbitObject, GameSessionSector sector)
        {
            if(targetObjects.Contains(orbitObject))
                targetObjects.Remove(orbitObject);
        }

        public override IEnumerable<Transform> GetMarkerTargets()
        {
            // Each target must expose an OrbitObject to supply its transform.
            foreach (var spaceObject in targetObjects)
                yield return spaceObject.OrbitObject.transform;
        }

        public override void CheckCompletionState()
        {
            if (targetObjects.Count == 0)
                End(MissionResult.PASS);
        }
    }
}
