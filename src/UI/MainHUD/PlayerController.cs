namespace UI.MainHUD
{
    /// <summary>
    /// The local player's menu: whether it is open.
    /// </summary>
    public class PlayerController : ToolClasses.Singleton<PlayerController>
    {
        public readonly EventVariable<bool> out_IsOpen = new EventVariable<bool>();
    }
}
