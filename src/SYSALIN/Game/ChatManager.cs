using ToolClasses;

namespace SYSALIN.Game
{
    /// <summary>
    /// The chat of this client: whether its window is shown.
    /// </summary>
    public partial class ChatManager : Singleton<ChatManager>
    {
        public ChatChannelState CurrentState { get; set; } = ChatChannelState.Hidden;
    }
}
