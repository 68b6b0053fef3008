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
    public partial class DynamicSector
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

        /// <summary>
        /// The key the world knows the sector by: the required sector's name, or "Dynamic" and
        /// the index in Dynamic mode.
        /// </summary>
        public static string GetSectorType(this DynamicSector dynamicSector)
        {
            if (dynamicSector.mode == DynamicSector.Mode.Dynamic)
            {
                return $"Dynamic{dynamicSector.sectorIndex}";
            }
            return dynamicSector.sectorRequired != null ? dynamicSector.sectorRequired.Name : string.Empty;
        }

        /// <summary>
        /// True when no sector of its own is set, so the sector comes from the context.
        /// </summary>
        public static bool IsDependent(this DynamicSector dynamicSector)
        {
            return !dynamicSector.IsValid();
        }

        /// <summary>
        /// Looks the sector up in the world; it stays null when the world does not have it.
        /// </summary>
        public static void Load(this DynamicSector dynamicSector, BaseScenario scenario)
        {
            if (dynamicSector.IsDependent())
            {
                return;
            }
            SYSALIN.Space.Worlds.OrbitManager.Instance.Sectors.TryGetValue(dynamicSector.GetSectorType(), out dynamicSector.sector);
        }
    }
}
