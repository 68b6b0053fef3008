namespace UI.MainHUD
{
    public partial class PlayerHUD
    {
        /// <summary>
        /// Gives the HUD a controller with its data, a view of that data on this object's
        /// document, and binds the controller to the local player.
        /// </summary>
        public void AssignControllerValues()
        {
            controller ??= new LocalPlayerHUDController();
            controller.Data ??= new LocalPlayerHUDData();
            if (view == null)
            {
                container = GetComponent<UnityEngine.UIElements.UIDocument>().rootVisualElement;
                view = new LocalPlayerHUDView(container, controller.Data);
            }

            if (controller.player == null && SYSALIN.Game.Player.LocalPlayer.Instance != null)
            {
                controller.Bind(SYSALIN.Game.Player.LocalPlayer.Instance);
            }
        }
    }
}
