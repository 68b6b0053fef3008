using System;
using SYSALIN.Game.Missions;
using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// The object as a mission target: the icon the objective panel shows for it, and the news that
    /// a mission behaviour that targets it changed state.
    /// </summary>
    public partial class OrbitObject
    {
        /// <summary>
        /// Raised with the mission behaviour that targets this object when its state changes.
        /// </summary>
        public event Action<MissionBehaviour> missionStateChanged;

        /// <summary>
        /// The icon of the object's marker; null when it has none.
        /// </summary>
        public Sprite GetSprite()
        {
            return Object.Value?.MarkerIcon;
        }
    }
}
