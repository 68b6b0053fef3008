/*
 * Aim assist modes numbered 0 to 3, from None to Always.
 */
namespace UI.Settings
{
    public enum AimAssistBehaviors
    {
        None = 0, OnlyTargetLocks = 1, OnlyWhenZoomed = 2, Always = 3,
    }
}
