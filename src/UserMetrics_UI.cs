using System.Collections.Generic;

namespace DoubleDip.Metric
{
    /// <summary>
    /// Records what the player does with the UI, to be read back as usage metrics: each record
    /// is kept on this machine in the order made.
    /// </summary>
    public class UserMetrics_UI
    {
        /// <summary>
        /// One recorded use of a UI element.
        /// </summary>
        public class UIRecord
        {
            public string Action;
            public string Name;
            public int Value;
            public Dictionary<string, string> Parameters;
            public bool InChain;
        }

        private static UserMetrics_UI s_Instance;

        public static UserMetrics_UI Instance => s_Instance ??= new UserMetrics_UI();

        public readonly List<UIRecord> Records = new List<UIRecord>();

        /// <summary>
        /// Whether the records now made belong to one chain of actions.
        /// </summary>
        public bool ChainActive { get; private set; }

        public void RecordUI(string action, string name, int value, Dictionary<string, string> parameters)
        {
            Records.Add(new UIRecord
            {
                Action = action,
                Name = name,
                Value = value,
                Parameters = parameters != null ? new Dictionary<string, string>(parameters) : new Dictionary<string, string>(),
                InChain = ChainActive
            });
        }

        public void SetChainActive(bool active)
        {
            ChainActive = active;
        }
    }
}
