namespace SYSALIN
{
    /// <summary>
    /// A debug overlay element the debug HUD page manages: opened and closed with the page,
    /// drawn in its GUI and updated every frame.
    /// </summary>
    public interface IHudElement
    {
        void OnOpen();
        void OnClose();
        void DrawMenu();
        void RefreshUIState();
        void Update();
    }
}
