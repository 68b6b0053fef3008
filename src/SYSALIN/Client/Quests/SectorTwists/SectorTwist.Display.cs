using System;
using System.Collections.Generic;
using UnityEngine.UIElements;

namespace SYSALIN.Client.Quests.SectorTwists
{
    /// <summary>
    /// What the HUD shows of a twist: its state, its timing in network ticks, its warning and
    /// its visual.
    /// </summary>
    public partial class SectorTwist
    {
        public SectorTwistManager manager => SectorTwistManager.Instance;

        public SectorTwistNetwork networkManager => SectorTwistNetwork.Shared;

        /// <summary>
        /// The network tick the twist was added at.
        /// </summary>
        [NonSerialized]
        public long enteredTime;

        /// <summary>
        /// The warning time in network ticks.
        /// </summary>
        public long warningTime => (long)(WarningTime * SectorTwistNetwork.TICKS_PER_SECOND);

        public bool isWarningActive => _currentState == TwistState.Warning;

        public bool isMissionActive => _currentState == TwistState.Active;

        /// <summary>
        /// True for a twist that applies its effect as an area stat effect.
        /// </summary>
        public bool isAreaStatEffectApplier => GetComponent<AreaStatEffectApplier>() != null;

        /// <summary>
        /// The warnings to show: seconds after the twist started, and the event named for it. The
        /// twist's own warning comes at its warning time with its warning voice.
        /// </summary>
        public List<(float timestampSec, string eventNameId)> warningMessages => new List<(float, string)> { (WarningTime, warningVoice) };

        /// <summary>
        /// Raised with the timer state as the twist's timing moves on.
        /// </summary>
        public event Action<TimerState> evtUpdatedTimingState;

        public void UpdateTimingState(TimerState state)
        {
            evtUpdatedTimingState?.Invoke(state);
        }

        public TwistVisualProperties uxmlVisualProperties = new TwistVisualProperties();
    }

    /// <summary>
    /// The visuals of a twist on the HUD.
    /// </summary>
    [Serializable]
    public class TwistVisualProperties
    {
        public AsyncVisualElement visualElementG4 = new AsyncVisualElement();
    }
}
