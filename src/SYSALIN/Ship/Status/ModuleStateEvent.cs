/*
 * Marked obsolete; stores a module type, limited in the editor to CellModule subtypes including
 * abstract ones, together with a required ModuleState.
 */
using System;
using TypeReferences;
using SYSALIN.Client;
using SYSALIN.Ship.Modules;
using Code;
using UnityEngine;

namespace SYSALIN.Ship.Status
{
    [Obsolete("Obsolete/Deprecated/Do not use")]
    public class ModuleStateEvent : AbstractShipStatusEvent
    {
        [SerializeField] 
        [ClassExtends(typeof(CellModule), AllowAbstract = true)]
        public ClassTypeReference moduleType;
        [SerializeField] 
        public ModuleState stateRequired;

    }
}
