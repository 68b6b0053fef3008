using SYSALIN.Client.PlayerData;

namespace UI.ObjectMarker
{
    /// <summary>
    /// Levels of marked objects from their experience, by the game's experience curve; and the
    /// switch that logs every marker added.
    /// </summary>
    public static class LevelCalculator
    {
        public static bool LogMarkers;

        public static int GetLevelByNeededExperience(double experience)
        {
            return ExperienceFunctions.ExperienceToLevel((long)experience);
        }
    }
}
