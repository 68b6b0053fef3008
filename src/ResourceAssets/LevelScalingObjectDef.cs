/*
 * Orbit object definition that carries a LevelStatCollection for its level stats.
 */
using SYSALIN.Space;
using Gameplay.Utilities;
using System;
using UnityEngine;

namespace ResourceAssets
{
    [Serializable]
    public class LevelScalingObjectDef : ResourceAssetDef<OrbitObject>
    {
        public LevelStatCollection LevelData;
    }
}
