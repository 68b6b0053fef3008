/*
 * Lists the defense types and names a default, a weak and a strong one for other code to use.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Client.Combat;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Gameplay.Damage
{
    public class DefenseTypesTable : DataTable<DefenseTypesTable>
    {
        public List<DefenseType> DefenseTypes;
     
        /**
         * @brief : defenseType to apply when none is given.
         */
        public DefenseType defaultDefenseType;
        public DefenseType WeakDefenseType;
        public DefenseType StrongDefenseType;
        
        public void OnValidate()
        {
        }

        public void AddDefenseType(DefenseType defenseType)
        {
            DefenseTypes.Add(defenseType);
        }

        /// <summary>
        /// Linear search on asset name where the first match wins; no match throws
        /// NullReferenceException instead of returning null.
        /// </summary>
        public DefenseType GetDefenseTypeByName( string name)
        {
            foreach (var defenseType in DefenseTypes)
            {
                if (defenseType.name == name) return defenseType;
            }

            throw new NullReferenceException();
        }
    }
}
