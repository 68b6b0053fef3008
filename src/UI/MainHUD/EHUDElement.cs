/*
 * Names each HUD section, from ShipInfo to PirateBounty, numbered 0 to 16 in order.
 */
namespace UI.MainHUD
{
    public enum EHUDElement
    {
        ShipInfo,
        CoopBuddies,
        PlayerHUD,
        Subtitles,
        InteractionInfo,
        Reticle,
        ContextInfo,
        Missions,
        Warnings,
        Twists,
        Hints,
        CodexRewards,
        JetpackWarning,
        ClassAbility,
        ThreatPanel,
        Keybinds,
        PirateBounty
    }
}
