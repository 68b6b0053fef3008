using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UIElements;

public partial class UIManager
{
    /// <summary>
    /// The modal layer: notifications, the match history debrief and the debug log.
    /// </summary>
    public ModalLayer Modal { get; } = new ModalLayer();

    public class ModalLayer
    {
        public readonly List<string> Notifications = new List<string>();
        public MatchHistoryPanel MatchHistory = new MatchHistoryPanel();
        public VisualElement debriefTableAlert = new VisualElement();
        public DebugLogPanel DebugLog = new DebugLogPanel();

        public void RemoveNotifications() => Notifications.Clear();
    }

    /// <summary>
    /// The debrief of a finished mission: its name, time and tally.
    /// </summary>
    public class MatchHistoryPanel
    {
        public string Mission;
        public string Time;
        public MissionSystem.Core.SectorMission.PlayerTallyData[] Tally;

        public void SetupDebrief(string mission, string time, MissionSystem.Core.SectorMission.PlayerTallyData[] tally)
        {
            Mission = mission;
            Time = time;
            Tally = tally;
        }
    }

    public class DebugLogPanel
    {
        public GameObject debugLabels;
    }
}
