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

    public static string CloudID(this Player player) => ThisPlayer.CloudIdOf(player);

    /// <summary>
    /// Calls back with the player's PlayFab ID (their published user ID).
    /// </summary>
    public static void GetPlayFabID(this Player player, System.Action<string> callback)
    {
        string userID = player.CustomProperties.TryGetValue(PlayerProperty.userID, out object value) ? value as string : null;
        callback?.Invoke(userID ?? player.UserId);
    }

    /// <summary>
    /// The player's PlayFab ID (their published user ID): bare when raw, else in the cloud-ID form
    /// "ID-…".
    /// </summary>
    public static string GetPlayFabPlayerId(this Player player, bool raw)
    {
        string id = null;
        player.GetPlayFabID(playFabId => id = playFabId);
        return raw || id == null ? id : "ID-" + id;
    }

    /// <summary>
    /// The custom property as text; "False" when unset, so flags parse as off.
    /// </summary>
    public static string GetCustomPropertyValue(this Player player, string key)
    {
        return player.CustomProperties.TryGetValue(key, out object value) && value != null ? value.ToString() : bool.FalseString;
    }

    /// <summary>
    /// The player's platform user: their nickname and the user ID they published.
    /// </summary>
    public static Task<User> GetUserDetails(this Player player)
    {
        string userID = player.CustomProperties.TryGetValue(PlayerProperty.userID, out object value) ? value as string : null;
        return Task.FromResult(new User { Name = player.NickName, UserID = UserID.GetUserIDFromString(userID) });
    }
}
