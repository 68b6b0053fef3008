/// <summary>
/// Kinds of action a player may be barred from, for example while stunned or dead.
/// </summary>
[System.Flags]
public enum CanPerformFlag
{
	None = 0,
	Physical = 1,
	Interaction = 2,
	Communication = 4
}
