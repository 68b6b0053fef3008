using System.Threading.Tasks;
using Photon.Realtime;
using PlatformAbstractionLayer;

/// <summary>
/// Who a Photon player is: the cloud ID and user details they published in their properties.
/// </summary>
public static class PhotonPlayerIdentityExtensions
{
    /// <summary>
    /// The player's cloud ID; null when they have not published one.
    /// </summary>
    public static string CloudId(this Player player) => ThisPlayer.CloudIdOf(player);

    /// <summary>
    /// The player's platform user: their nickname and the user ID they published.
    /// </summary>
    public static Task<User> GetUserDetails(this Player player)
    {
        string userID = player.CustomProperties.TryGetValue(PlayerProperty.userID, out object value) ? value as string : null;
        return Task.FromResult(new User { Name = player.NickName, UserID = UserID.GetUserIDFromString(userID) });
    }
}
