/*
 * Serializable pair matching one defense type with one impact size.
 */
using System;
using SYSALIN.Client.Combat;

namespace BufferedEvents.Impacts
{
    [Serializable]
    public class DefenseCombination
    {
        public DefenseType DefenseType;
        public ImpactSize ImpactSize;
    }
}
