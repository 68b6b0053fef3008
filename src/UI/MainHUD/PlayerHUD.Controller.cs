namespace UI.MainHUD
{
    public partial class PlayerHUD
    {
        /// <summary>
        /// Gives the HUD its view (the view on this object when none was set) and a controller
        /// bound to the local player.
        /// </summary>
        public void AssignControllerValues()
        {
            if (view == null)
            {
                view = GetComponent<LocalPlayerHUDView>();
            }

            controller ??= new LocalPlayerHUDController();
            if (controller.player == null)
            {
                controller.player = SYSALIN.Game.Player.LocalPlayer.Instance;
            }
        }
    }
}
