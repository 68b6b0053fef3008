/*
 * Keeps the list of damage types plus the ones used for special deaths, and numbers the list so
 * each type's name and Index match its position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Gameplay.Damage
{
    public class DamageTypesTable : DataTable<DamageTypesTable>
    {
        public List<DamageType> DamageTypes;
        public DamageType defaultDamageType;
        public DamageType VoidTunnelDamageType;
        public DamageType AbandonedDamageType;
        public DamageType ForceRespawn;

        public void OnValidate()
        {
            UpdateIndexes();
        }

        public void OnEnable()
        {
            UpdateIndexes();
        }

        /// <summary>
        /// Example: the entry at position 2 is renamed DamageType_02 and gets Index 2; running on
        /// OnValidate and OnEnable renumbers after each edit or load.
        /// </summary>
        public void UpdateIndexes()
        {
            for (int i = 0; i < DamageTypes.Count; i++)
            {
                DamageTypes[i].name = $"DamageType_{i:D2}";
                DamageType damageType = DamageTypes[i];
                damageType.Index = i;
                DamageTypes[i] = damageType;
            }
        }

        public void AddDamageType(DamageType damageType)
        {
            // Index is the count before adding, which is the new position; the name follows at the
            // next UpdateIndexes.
            damageType.Index = DamageTypes.Count;
            DamageTypes.Add(damageType);
        }

        public DamageType GetDamageTypeByName(string name)
        {
            // First match by name, or null; after renumbering, names take the DamageType_NN form.
            return DamageTypes.FirstOrDefault((thing) => thing.name == name);
        }
    }
}
