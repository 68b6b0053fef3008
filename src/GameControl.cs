using ToolClasses;

/// <summary>
/// The object that controls the game in the scene; logs of the game name it as their context.
/// </summary>
public partial class GameControl : Singleton<GameControl>
{
}
