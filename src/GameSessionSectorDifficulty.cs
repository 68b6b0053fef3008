/// <summary>
/// Carries one DifficultyModifier, whose flags can combine several levels.
/// </summary>
public class GameSessionSectorDifficulty
{
    public DifficultyModifier DifficultyModifier;
}
