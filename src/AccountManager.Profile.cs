/// <summary>
/// The account's player profile.
/// </summary>
public partial class AccountManager
{
    public readonly AccountPlayerProfile PlayerProfile = new AccountPlayerProfile();
}
