using System.Threading.Tasks;
using ResourceAssets;
using UnityEngine.Events;

namespace Gameplay.Hub
{
    /// <summary>
    /// The quest start zone's side of the hub quest manager: the leader's start, which the hub's
    /// countdown turns into the quest's launch, and its reset when a session ends.
    /// </summary>
    public partial class HubQuestManager
    {
        /// <summary>
        /// Raised when a quest session ends (GSEndSession is entered).
        /// </summary>
        public static readonly UnityEvent OnSessionComplete = new UnityEvent();

        private TaskCompletionSource<bool> _questStart;

        /// <summary>
        /// The leader's start: keeps the quest, its start type and seed and starts the hub's
        /// countdown, which runs while players sit in the zone's chairs. The task ends with true
        /// when the countdown has launched the quest, with false when the start is reset first.
        /// </summary>
        public static Task<bool> StartQuest(QuestAssetRef quest, SessionStartType startType, int seed)
        {
            var manager = Instance;
            if (manager == null || quest == null)
            {
                return Task.FromResult(false);
            }

            manager.SelectedQuest = quest;
            manager.QuestStartType = startType;
            manager.questSeed = seed;
            manager.hasStartedQuest = true;
            manager._questStart ??= new TaskCompletionSource<bool>();
            return manager._questStart.Task;
        }

        /// <summary>
        /// Starts the selected quest with this ship: the ship becomes the hub's pick, then the
        /// countdown starts as for the leader's start.
        /// </summary>
        public static Task<bool> StartQuest(ShipLoadoutDataDef ship)
        {
            var manager = Instance;
            if (manager == null || ship == null)
            {
                return Task.FromResult(false);
            }

            if (HubShipManager.Instance != null)
            {
                HubShipManager.Instance.SelectedShipGuid = ship.guid;
                HubShipManager.Instance._currentShipSelected = ship;
            }

            var startType = manager.QuestStartType == SessionStartType.None ? SessionStartType.Fresh : manager.QuestStartType;
            return StartQuest(manager.SelectedQuest, startType, manager.questSeed);
        }

        /// <summary>
        /// Drops the leader's start and the countdown, and leaves the quest session that was
        /// played; the selected quest stays for the next start.
        /// </summary>
        public static void ResetOrExitQuest()
        {
            var manager = Instance;
            if (manager == null)
            {
                return;
            }

            manager.hasStartedQuest = false;
            manager.QuestStartProcess.UpdateQuestProcess(0);
            manager.QuestStartType = SessionStartType.None;
            manager.questGameSession = null;
            manager._questStart?.TrySetResult(false);
            manager._questStart = null;
        }

        /// <summary>
        /// Called on the master each frame of a started countdown: once it has run out with
        /// players in the zone, the selected quest is launched for everyone.
        /// </summary>
        public void LaunchQuestWhenCountdownEnds()
        {
            if (playersInZoneCount <= 0 || QuestStartProcess.SecondsLeft > 0 || SelectedQuest == null)
            {
                return;
            }

            hasStartedQuest = false;
            StartQuest(SelectedQuest, QuestStartType, questSeed, ChallengeSeed);
            _questStart?.TrySetResult(true);
            _questStart = null;
        }
    }
}
