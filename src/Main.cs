using System.Collections.Generic;
using ResourceAssets;
using UnityEngine;

/// <summary>
/// The game's front end state: the crew the player is in, the quest being attempted and when it
/// started, and the input device in use.
/// </summary>
public partial class Main : MonoBehaviour
{
    public static Main instance;

    /// <summary>
    /// The game time the current quest started at; -1 while no quest runs.
    /// </summary>
    public static float QuestStartTime = -1f;

    /// <summary>
    /// The crew the player is in; null while in none.
    /// </summary>
    public Crew _currentCrew;

    public bool _attemptingQuest;

    /// <summary>
    /// The quest chosen; null while none is.
    /// </summary>
    public QuestSelection _quest;

    /// <summary>
    /// The input device in use, as a BindingDeviceType number.
    /// </summary>
    public int CurrentControllerDevice;

    public void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Starts the chosen quest now.
    /// </summary>
    public void StartQuest(QuestSelection quest)
    {
        _quest = quest;
        _attemptingQuest = quest != null;
        QuestStartTime = quest != null ? Time.time : -1f;
    }

    /// <summary>
    /// A crew and its order of players.
    /// </summary>
    public class Crew
    {
        public GUIDUnion GUID;
        public CrewOrder Order = new CrewOrder();
    }

    /// <summary>
    /// The players of a crew, in order.
    /// </summary>
    public class CrewOrder
    {
        public List<Photon.Realtime.Player> Players = new List<Photon.Realtime.Player>();
    }

    /// <summary>
    /// A chosen quest and how long it runs.
    /// </summary>
    public class QuestSelection
    {
        public QuestAssetRef Guid;
        public QuestDuration Duration;
    }
}
