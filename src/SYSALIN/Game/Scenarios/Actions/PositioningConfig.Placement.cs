using System.Linq;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
    /// <summary>
    /// Works out where a positioning config puts something: from its mode, the object it is
    /// relative to, its offset and its jitter; and keeps the position and rotation it was given.
    /// </summary>
    public partial struct PositioningConfig
    {
        public Vector3 position;
        public Quaternion _rotation;

        /// <summary>
        /// The rotation given; no rotation while none was set.
        /// </summary>
        public Quaternion rotation
        {
            get => _rotation == default ? Quaternion.identity : _rotation;
            set => _rotation = value;
        }

        /// <summary>
        /// The position for the classifier's context: in its sector (the client's when it names
        /// none), relative to its relevant object.
        /// </summary>
        public Vector3 FindPosition(Classifier.ClassifierContext context)
        {
            var sector = context?.CurrentSector ?? GameSessionSector.ClientSector;
            return GetObjectPosition(sector, context?.RelevantObject as OrbitObject);
        }

        public Vector3 GetObjectPosition(GameSessionSector sector, OrbitObject relevantObject)
        {
            GetObjectPosition(sector, relevantObject, out var result, out _);
            return result;
        }

        /// <summary>
        /// The position for the mode, and the object it was taken relative to (the relevant object
        /// when the mode has none of its own).
        /// </summary>
        public void GetObjectPosition(GameSessionSector sector, OrbitObject relevantObject, out Vector3 result, out OrbitObject parent)
        {
            parent = relevantObject;
            OrbitObject reference = null;
            Vector3 basePosition = Vector3.zero;

            switch (PositionMode)
            {
                case PositioningMode.Trigger:
                    reference = relevantObject;
                    break;
                case PositioningMode.PlayerShip:
                case PositioningMode.PlayerShipHeading:
                    reference = UnityEngine.Object.FindObjectOfType<PlayerControlledShip>();
                    break;
                case PositioningMode.Object:
                case PositioningMode.TargetObject:
                    var wanted = ObjectRef;
                    reference = wanted == null ? null : UnityEngine.Object.FindObjectsOfType<OrbitObject>().FirstOrDefault(o => wanted.IsInstanceOf((ResourceAssets.ISelfReferencingResourceAsset)o));
                    break;
                case PositioningMode.SectorPoint:
                    if (SectorPoint != null && sector != null)
                    {
                        basePosition = SectorPoint.GetRandomSectorPointPosition(sector);
                    }
                    break;
            }

            Vector3 offset = PositionOffset + new Vector3(
                Random.Range(-PositionJitter.x, PositionJitter.x),
                Random.Range(-PositionJitter.y, PositionJitter.y),
                Random.Range(-PositionJitter.z, PositionJitter.z));

            if (reference != null)
            {
                parent = reference;
                basePosition = reference.Position;
                bool heading = RelativeToObjectHeading || PositionMode == PositioningMode.PlayerShipHeading;
                if (heading)
                {
                    offset = reference.transform.rotation * offset;
                }
            }

            result = basePosition + offset;
        }
    }
}
