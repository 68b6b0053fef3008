namespace Code.Gameplay
{
    /// <summary>
    /// How a solar system is played: the difficulty its sectors share, which the astral map tints
    /// its models by.
    /// </summary>
    [System.Serializable]
    public class SolarSystemSettings
    {
        public DifficultyModifier SolarSystemDifficulty;
    }
}
