/// <summary>
/// A game mode that overrides the normal rules of a run (a challenge); None is the normal game.
/// </summary>
public enum EGameModeOverride
{
    None
}
