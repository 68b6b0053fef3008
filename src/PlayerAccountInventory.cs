using SYSALIN.Profile;

/// <summary>
/// The player's account inventory as the quest lists read it.
/// </summary>
public static class PlayerAccountInventory
{
    public static readonly AccountBank AccountBankData = new AccountBank();

    /// <summary>
    /// The account's bank: valid once the player's profile has been loaded.
    /// </summary>
    public class AccountBank
    {
        public bool IsValid => PlayerProfile.Instance != null;
    }
}
