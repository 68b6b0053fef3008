/// <summary>
/// The chair at the loadout console: a seat that takes over the console where the crew picks
/// its loadout, not a station that steers or fires.
/// </summary>
public class LoadoutConsoleChair : TakeoverChair
{
}
