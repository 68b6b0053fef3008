using SYSALIN.Input;

namespace UI.Settings
{
    /// <summary>
    /// Passes UI messages up to the game's message receiver, the cursor manager, which keeps
    /// them and raises its OnMessage for whoever handles their kind.
    /// </summary>
    public static class GameMaster
    {
        public static void MessageUp(Message msg)
        {
            CursorManagerComponent.Get().NewMessage(msg);
        }
    }
}
