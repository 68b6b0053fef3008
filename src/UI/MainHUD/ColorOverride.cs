/*
 * HUD color override choices; Default is zero, so an unset field reads Default.
 */
namespace UI.MainHUD
{
    public enum ColorOverride
    {
        Default,
        Blue,
        Orange,
        Yellow,
        Red
    }
}
