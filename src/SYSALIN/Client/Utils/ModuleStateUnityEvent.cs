using System;
using SYSALIN.Ship.Modules;
using UnityEngine.Events;

namespace SYSALIN.Client.Utils
{
    /// <summary>
    /// Inspector-wired event carrying a module's new state; [Serializable] lets Unity serialize
    /// fields of this type.
    /// </summary>
    [Serializable]
    public class ModuleStateUnityEvent : UnityEvent<ModuleState>
    {
    }
}
