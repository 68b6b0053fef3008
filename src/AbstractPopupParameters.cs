/// <summary>
/// What a popup window is set up with: each popup casts it to its own parameters type in Setup.
/// </summary>
public abstract class AbstractPopupParameters
{
}
