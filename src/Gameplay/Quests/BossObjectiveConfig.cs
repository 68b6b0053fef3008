/*
 * Pairs a boss objective reference with the sector that goes with it.
 */
using System;
using Code.Gameplay;
using ResourceAssets;
using UnityEngine;

namespace Gameplay.Quests
{
    [Serializable]
    public struct BossObjectiveConfig
    {
        public ObjectiveDataRef Objective;
        public Sector Sector;
    }
}
