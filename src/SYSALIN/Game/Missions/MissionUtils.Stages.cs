using System.Collections;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// MissionUtils' steps along a profile's mission line.
    /// </summary>
    public static partial class MissionUtils
    {
        /// <summary>
        /// The stage the profile has reached; null past the last stage.
        /// </summary>
        public static MissionStage GetCurrentStage(ProfileDataProvider dataProvider, int profileIndex)
        {
            int index = dataProvider.GetCurrentStageIndex(profileIndex);
            return index >= 0 && index < dataProvider.Stages.Count ? dataProvider.Stages[index] : null;
        }

        /// <summary>
        /// Moves the profile to the next stage; past the last one it starts the line again when
        /// <paramref name="wrapAround"/> is set.
        /// </summary>
        public static void AdvanceToNextStage(ProfileDataProvider dataProvider, int profileIndex, bool wrapAround)
        {
            int next = dataProvider.GetCurrentStageIndex(profileIndex) + 1;
            if (next >= dataProvider.Stages.Count && wrapAround)
            {
                next = 0;
            }
            dataProvider.SetCurrentStageIndex(profileIndex, next);
        }

        /// <summary>
        /// Makes <paramref name="mission"/> one of this machine's active missions once it is
        /// generated; <paramref name="networked"/> is kept for the room, which is this machine.
        /// </summary>
        public static IEnumerator WaitForMissionGenerationAndLocalInstantiate(Mission mission, bool networked)
        {
            while (MissionManager.Instance == null)
            {
                yield return null;
            }

            if (mission != null && MissionManager.Instance.activeMissions != null && !MissionManager.Instance.activeMissions.Contains(mission))
            {
                MissionManager.Instance.activeMissions.Add(mission);
            }
        }
    }
}
