/// <summary>
/// How a context tooltip was brought up.
/// </summary>
public enum EContextInteractionType
{
    Hover,
    Select
}
