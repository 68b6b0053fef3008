using SYSALIN.Game;

public partial class ConnectWithFriends
{
    /// <summary>
    /// The activator that started this ability, asked whether it is busy before a press is handled.
    /// </summary>
    public IAbilityActivator MainAbilityActivator;

    /// <summary>
    /// Shows a line to the local player in the chat.
    /// </summary>
    public void AddGlobalChatMessage(string message)
    {
        DebugChat.AddText(message);
    }
}
