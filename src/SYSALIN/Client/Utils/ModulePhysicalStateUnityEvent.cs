/*
 * A serializable, named subclass of BoolEvent that adds no members of its own.
 */
using System;
using SYSALIN.Ship.Modules;

namespace SYSALIN.Client.Utils
{
    [Serializable]
    public class ModulePhysicalStateUnityEvent : BoolEvent
    {
       
    }
}
