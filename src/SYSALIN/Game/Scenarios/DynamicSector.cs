using SYSALIN.Client.Utils;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Space;
using ResourceAssets;
using System.Runtime.CompilerServices;
using Sirenix.OdinInspector;
using UnityEngine;
using Unity.Mathematics;
using System;

namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// Chooses a sector either by a fixed reference (Specific) or by an index (Dynamic).
    /// </summary>
    [Serializable]
    public class DynamicSector
    {
        [Serializable]
        public enum Mode
        {
            Specific,
            Dynamic
        }

        public Mode mode = Mode.Specific;

        [ResourceAssets.SectorRef]
        public ScriptableObjectRef sectorRequired;

        /// <summary>
        /// -1 means unset, and IsValid rejects negative indices in Dynamic mode.
        /// </summary>
        public int sectorIndex = -1;

        /// <summary>
        /// Resolved at runtime and not serialized, so it is null after loading.
        /// </summary>
        [NonSerialized]
        public GameSessionSector sector;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return $"{mode} [{sectorRequired}] [{sectorIndex}] {sector}";
        }
    }

    public static class DynamicSectorExtensions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsValid(this DynamicSector dynamicSector)
        {
            // Any mode other than Dynamic needs sectorRequired. sectorIndex is not checked in that
            // case.
            if (dynamicSector.mode != DynamicSector.Mode.Dynamic && dynamicSector.sectorRequired == null)
                return false;

            if (dynamicSector.mode == DynamicSector.Mode.Dynamic && dynamicSector.sectorIndex < 0)
                return false;

            return true;
        }
    }
}
