using System;
using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    public partial class CellModule
    {
        /// <summary>
        /// The part of the module (on it or under it) that gives the capability; null when it has
        /// none.
        /// </summary>
        public T GetCapability<T>() => GetComponentInChildren<T>();

        public Component GetCapability(Type capability) => GetComponentInChildren(capability);
    }
}
