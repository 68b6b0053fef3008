/// <summary>
/// Message type asking the menu that is open to close.
/// </summary>
public class Message_ExitMenu
{
}
