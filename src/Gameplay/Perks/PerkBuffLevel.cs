/*
 * Holds the list of stat modifiers for one buff level.
 */
using System;
using System.Collections.Generic;

namespace Gameplay.Perks
{
    [Serializable]
    public class PerkBuffLevel
    {
        public List<StatMod> Mods;
    }
}
