/*
 * Holds the list of DefenseTypeFX assets that the processors index by defense type, plus the
 * fallback asset they return for unlisted types.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;
using Sirenix.Utilities;
using UnityEngine.Assertions;

namespace BufferedEvents.Impacts
{
    public class DefenseTypesFXTable : DataTable<DefenseTypesFXTable>
    {
        public List<DefenseTypeFX> DefenseTypeFXs;
        public DefenseTypeFX DefaultDefenseTypeFX;
        public const bool DEFAULTING_ERROR_DEBUG = false;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnValidate()
        {
            // Ensures a non-null list exists, so that AddDefenseTypeFX and the processors' loops
            // over DefenseTypeFXs do not meet a null once validation has run.
            if (DefenseTypeFXs == null)
            {
                DefenseTypeFXs = new List<DefenseTypeFX>();
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddDefenseTypeFX(DefenseTypeFX defenseTypeFX)
        {
            DefenseTypeFXs.Add(defenseTypeFX);
        }
    }
}
