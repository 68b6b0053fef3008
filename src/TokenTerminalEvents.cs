using System;
using Gameplay.Perks;
using UI.Token;

/// <summary>
/// Lazy singleton holding perk events. Handlers are plain delegate fields, so assigning one
/// replaces all the others.
/// </summary>
public class TokenTerminalEvents
{
    public static TokenTerminalEvents _instance = null;
    public static TokenTerminalEvents Instance
    {
        get
        {
            // Creates the instance on first access. The creation is not guarded by a lock.
            return _instance != null ? _instance : _instance = new TokenTerminalEvents();
        }
    }
    
    #region Perks

    public Action<UI.Token.PerkBuffItemVE> TryPerkUpgrade;
    public Action<UI.Token.PerkBuffItemVE> TryPerkDegrade;

    public Action<UI.Token.PerkBuffItemVE> OnPerkUpgradeSuccess;
    public Action<UI.Token.PerkBuffItemVE> OnPerkUpgradeFail;

    public Action<UI.Token.PerkBuffItemVE> OnPerkDegradeSuccess;
    public Action<UI.Token.PerkBuffItemVE> OnPerkDegradeFail;

    // When both trees are final, this will notify parent this terminal to show ResetButton and ensure no upgradeable elements can be manipulated
    public Action OnPerkTreesFinalized;
    public Action OnPerksReset;

    /// <summary>
    /// If user adds or negates a point, then the whole perk loadout is changed and needs to be (possibly) reset
    /// </summary>
    public Action OnPerkLoadoutChanged;

    #endregion
    
    #region Perk Upgrades

    public void FinalizeUpgrade(UI.Token.PerkBuffItemVE perkVE)
    {
        // Throws when no success handler is attached. Callers need at least one subscriber.
        OnPerkUpgradeSuccess(perkVE);
    }

    public void FinalizeDegrade(UI.Token.PerkBuffItemVE perkVE)
    {
        OnPerkDegradeSuccess(perkVE);
    }

    public void ResetPerk(PerkBuff perk)
    {
    }

    #endregion
}
