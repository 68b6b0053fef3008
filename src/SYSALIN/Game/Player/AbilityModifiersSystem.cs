using System;
using System.Collections.Generic;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The ability hooks registered for one player; all are dropped when the player dies or quits.
    /// </summary>
    public class AbilityModifiersSystem
    {
        public readonly List<Action> hooks = new List<Action>();

        public void UnregisterAll()
        {
            hooks.Clear();
        }
    }
}
