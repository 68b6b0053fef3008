using SYSALIN.Profile;

public abstract partial class UserData
{
    /// <summary>
    /// The class an element carries once its reward is unlocked.
    /// </summary>
    public const string UNLOCKED = "unlocked";

    /// <summary>
    /// The signed-in user's account data.
    /// </summary>
    public static readonly UserAccountService instance = new UserAccountService();
}

/// <summary>
/// Hands out the signed-in user's account data.
/// </summary>
public partial class UserAccountService
{
    /// <summary>
    /// The account data; null while no profile is signed in.
    /// </summary>
    public UserAccountData GetUserData()
    {
        return string.IsNullOrEmpty(PlayerProfileModel.instance.id.Value)
            ? null
            : new UserAccountData { Id = PlayerProfileModel.instance.id.Value, DisplayName = PlayerProfileModel.GetPlayerNickname() };
    }
}

/// <summary>
/// The signed-in user's account: id and shown name.
/// </summary>
public class UserAccountData
{
    public string Id;
    public string DisplayName;
}
