using System;
using UnityEngine;

namespace SYSALIN.Ship.Abilities
{
    /// <summary>
    /// A serializable class that defines an ability.
    /// </summary>
    [Serializable]
    public class AbilityDefinition
    {
        /// <summary>
        /// The type of the ability behaviour class that should be instantiated.
        /// </summary>
        [TypeReferences.ClassExtends(typeof(ModuleAbility))]
        [SerializeField] public TypeReferences.ClassTypeReference behaviourType;

        /// <summary>
        /// The name of the restriction class that should be used.
        /// </summary>
        [SerializeField] public string restrictionClassName;

        /// <summary>
        /// The ability behaviour type.
        /// </summary>
        public Type BehaviourType => behaviourType;

        /// <summary>
        /// The class name of the restriction to use for this ability.
        /// </summary>
        public string RestrictionClassName => restrictionClassName;
    }
}
