namespace UI.MainHUD
{
    /// <summary>
    /// The main menu; its game object is active while the menu is open.
    /// </summary>
    public class MenuController : ToolClasses.Singleton<MenuController>
    {
    }
}
