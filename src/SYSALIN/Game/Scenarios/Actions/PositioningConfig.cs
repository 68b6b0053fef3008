/*
 * Serializable positioning settings read by actions and by the PositioningModeExtensions methods:
 * a mode, offset, jitter, sector point, heading flag and object reference. FormerlySerializedAs
 * lets Unity still read values saved under the lower-case field names.
 */
using System;
using SYSALIN.Client.Utils;
using Code.Gameplay;
using UnityEngine;
using UnityEngine.Serialization;

namespace SYSALIN.Game.Scenarios.Actions
{
    [Serializable]
    public partial struct PositioningConfig
    {
        [FormerlySerializedAs("positionMode")] public PositioningMode PositionMode;
        [FormerlySerializedAs("positionOffset")] public Vector3 PositionOffset;
        [FormerlySerializedAs("positionJitter")] public Vector3 PositionJitter;
        [FormerlySerializedAs("sectorPoint")] public SectorPoint SectorPoint;
        [FormerlySerializedAs("relativeToObjectHeading")] public bool RelativeToObjectHeading;
        [FormerlySerializedAs("objectRef")] public CsObjectReference ObjectRef;

        /// <summary>
        /// Chains to this() so the struct starts zeroed, then assigns each field from the
        /// arguments.
        /// </summary>
        public PositioningConfig(PositioningMode mode, Vector3 offset, Vector3 jitter, bool relativeToHeading, CsObjectReference targetObject, SectorPoint point) : this()
        {
            PositionMode = mode;
            PositionOffset = offset;
            PositionJitter = jitter;
            RelativeToObjectHeading = relativeToHeading;
            ObjectRef = targetObject;
            SectorPoint = point;
        }

        /// <summary>
        /// TargetObject prints the object reference and SectorPoint prints the point; any other
        /// mode prints only its name.
        /// </summary>
        public override string ToString()
        {
            switch (PositionMode)
            {
                case PositioningMode.TargetObject:
                    return $"position : {ObjectRef}";
                case PositioningMode.SectorPoint:
                    return $"position : {SectorPoint}";
            }
            
            return $"position mode : {PositionMode}";
        }
    }
}
