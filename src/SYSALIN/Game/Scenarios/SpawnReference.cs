/*
 * Turns a serialized spawn choice, either one object reference or an object group, into the
 * SpawnSetup that SpawnUtils.Spawn consumes. Both Asset and GetSpawnSetup use the object reference
 * whenever it is set and valid.
 */
using ResourceAssets;
using System;
using UnityEngine;
using SYSALIN.Game.Scenarios.Actions;
using SYSALIN.Game.SpaceObjects;

namespace SYSALIN.Game.Scenarios
{
    [Serializable]
    public class SpawnReference
    {
        [HideInInspector] public CloneStarObjectRef objectRef;
        [HideInInspector] public ScriptableObjectRef group;

        public UnityEngine.Object Asset
        {
            get
            {
                // The group is consulted only when the object reference is null or invalid; null
                // comes back when neither is usable.
                if (objectRef != null && objectRef.IsValidRef)
                {
                    return objectRef.Asset;
                }
                else if (group != null && group.IsValidRef)
                {
                    return group.Asset;
                }

                return null;
            }
        }

        public SpawnSetup GetSpawnSetup()
        {
            SpawnSetup spawnSetup = new SpawnSetup();

            if (objectRef != null && objectRef.IsValidRef)
            {
                spawnSetup.spawns.Add(new SpawnSetup.Spawn(this));
            }
            else
            {
                // The group path reads only SpawnGroups[0] for scatter radius and amount, plus the
                // group's distribution settings; later spawn groups are not included in the setup.
                CsObjectGroup objectGroup = (CsObjectGroup)group.Asset;
                spawnSetup.distributionSettings = objectGroup.distributionSettings;
                spawnSetup.spawnScatterRadius = objectGroup.SpawnGroups[0].spawnScatterRadius;
                spawnSetup.spawns.Add(new SpawnSetup.Spawn(objectGroup.SpawnGroups[0], objectGroup.SpawnGroups[0].amount));
            }

            return spawnSetup;
        }
    }
}
