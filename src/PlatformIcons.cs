/// <summary>
/// Platform and input icons; None is 0, so the default value means no icon.
/// </summary>
public enum PlatformIcons
{
    None,
    PC,
    Xbox,
    Playstation,
    Controller
}
