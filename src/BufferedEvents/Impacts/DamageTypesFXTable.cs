/*
 * Holds the list of DamageTypeFX assets that the processors index by damage type, plus the
 * fallback asset they return when a type has no entry.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;
using Sirenix.Utilities;
using UnityEngine.Assertions;

namespace BufferedEvents.Impacts
{
    public class DamageTypesFXTable : DataTable<DamageTypesFXTable>
    {
        public List<DamageTypeFX> DamageTypeFXs;
        public DamageTypeFX DefaultDamageTypeFX;
        public const bool DEFAULTING_ERROR_DEBUG = false;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnValidate()
        {
            // Replaces a null list with an empty one, so that AddDamageTypeFX and the processors'
            // loops over DamageTypeFXs have a list to work with once validation has run.
            if (DamageTypeFXs == null)
            {
                DamageTypeFXs = new List<DamageTypeFX>();
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddDamageTypeFX(DamageTypeFX damageTypeFX)
        {
            DamageTypeFXs.Add(damageTypeFX);
        }
    }
}
