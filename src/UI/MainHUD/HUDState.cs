/*
 * HUD conditions that mix where the player is, up and down orientation values, and visibility
 * modes from always visible to always hidden.
 */
namespace UI.MainHUD
{
    public enum HUDState
    {
        InGravityZone,
        InPlayerShip,
        InSpace,
        InWreck,
        InDanger,
        Locked,
        OutSide,
        Upside,
        Downside,
        Upward,
        Horizontal,
        SemiDownward,
        Downward,
        Alwaysvisible,
        VisibleOnDash,
        Alwayshidden
    }
}
