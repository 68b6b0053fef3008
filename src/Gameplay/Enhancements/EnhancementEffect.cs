/*
 * Holds the list of stat modifiers an enhancement applies.
 */
using System.Collections.Generic;
using System;

namespace Gameplay.Enhancements
{
    [Serializable]
    public class EnhancementEffect 
    {
        public List<StatMod> Modifiers;
    }
}
