/// <summary>
/// The difficulty a level is played at, as the scene's shared data holds it.
/// </summary>
public enum MissionDifficulty : byte
{
    eEasy,
    eNormal,
    eHard,
    eInsane
}
