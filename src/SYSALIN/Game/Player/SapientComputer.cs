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

        public readonly List<UnityEngine.Events.UnityEvent<CrypticCore>> listened = new List<UnityEngine.Events.UnityEvent<CrypticCore>>();
        public int TriggerCount;
        public CrypticCore LastTriggered;

        /// <summary>
        /// Listens to the cryptic's trigger: each time it fires, the count goes up and the
        /// cryptic is kept as the last triggered.
        /// </summary>
        public void ListenTo(UnityEngine.Events.UnityEvent<CrypticCore> trigger)
        {
            if (trigger == null || listened.Contains(trigger))
            {
                return;
            }
            listened.Add(trigger);
            trigger.AddListener(OnTriggered);
        }

        public void OnTriggered(CrypticCore cryptic)
        {
            TriggerCount++;
            LastTriggered = cryptic;
        }
    }
}
