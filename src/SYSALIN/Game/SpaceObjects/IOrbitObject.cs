using System.Collections.Generic;
using UnityEngine;
using SYSALIN.Utils;
using SYSALIN.Object;
using SYSALIN.Space;
using ResourceAssets;

namespace SYSALIN.Game.SpaceObjects
{
    /// <summary>
    /// Object in orbit within a sector, with faction, collision and proximity data.
    /// </summary>
    public partial interface IOrbitObject : ICloneStarObject, ISelfReferencingResourceAsset
    {
        int Faction { get; }
        Vector3 Position { get; }
        bool IsDestroyed { get; }
        string DisplayName { get; }
        GameSessionSector Sector { get; set; }
        /// <summary>
        /// The override below adjusts the maximum distance used for proximity warnings.
        /// </summary>
        bool TriggerProximityWarning { get; }
        float TriggerProximityWarningMaxDistanceOverride { get; }
        float SignatureRadius { get; set; }
        IEnumerable<Collider> Colliders { get; }
        ICollisionComponent CollisionComponent { get; }
        OrbitObject Parent { get; }

        void SetParent(IOrbitObject parent);

        /// <summary>
        /// Compares this object's faction with the other object's.
        /// </summary>
        bool IsObjectFromEnemyFaction(IOrbitObject other);

        /// <summary>
        /// Use this when object already dead and awaiting destroy
        /// </summary>
        void CollisionStartSpatialObject(IOrbitObject o, Collider collider);

        /// <summary>
        /// How fast the object moves; objects that do not move keep still.
        /// </summary>
        Vector3 Velocity => Vector3.zero;

        /// <summary>
        /// The transform of the object's root.
        /// </summary>
        Transform Root => this is Component component ? component.transform : null;

        /// <summary>
        /// The object's own transform (its root's).
        /// </summary>
        Transform ThisTransform => Root;

        /// <summary>
        /// The sector the object is in.
        /// </summary>
        GameSessionSector ParentGameSessionSector => Sector;

        /// <summary>
        /// The id the network knows the object by: its view id.
        /// </summary>
        int NetworkId => ViewID;

        /// <summary>
        /// The object's motion in its orbit.
        /// </summary>
        OrbitLogic OrbitLogic => this is OrbitObject orbitObject ? orbitObject.OrbitLogic : null;

        /// <summary>
        /// The object as an orbit object; null for objects that are none.
        /// </summary>
        OrbitObject OrbitObject => this as OrbitObject;

        /// <summary>
        /// The reference to the prefab the object was made from.
        /// </summary>
        CloneStarObjectRef CloneStarObjectRef => this is AbstractCloneStarObject cloneStarObject ? new CloneStarObjectRef { guid = cloneStarObject.assetGuid } : null;
    }
}
