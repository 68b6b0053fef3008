using System;
using UnityEngine;

namespace SYSALIN.Object
{
    public interface ICollisionComponent
    {
        /// <summary>
        /// The object this collision component belongs to, typed as the orbit object interface.
        /// </summary>
        SYSALIN.Game.SpaceObjects.IOrbitObject MyObject { get; }
    }
}
