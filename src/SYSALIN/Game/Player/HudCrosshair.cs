namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The HUD's crosshair: shown or hidden.
    /// </summary>
    public class HudCrosshair
    {
        public bool Visible;

        public void SetVisible(bool visible)
        {
            Visible = visible;
        }
    }
}
