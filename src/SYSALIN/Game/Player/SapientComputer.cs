using System;
using System.Collections.Generic;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The ship's computer: keeps the triggers it was told to listen to and how often they fired.
    /// </summary>
    public class SapientComputer
    {
        public static SapientComputer _instance;

        public static SapientComputer I => _instance ??= new SapientComputer();

        public readonly List<Action> listened = new List<Action>();
        public int TriggerCount;

        /// <summary>
        /// Keeps the trigger; when it fires through Trigger, the count goes up.
        /// </summary>
        public void ListenTo(Action trigger)
        {
            if (trigger != null)
            {
                listened.Add(trigger);
            }
        }

        public void Trigger()
        {
            TriggerCount++;
            foreach (var action in listened.ToArray())
            {
                action();
            }
        }
    }
}
