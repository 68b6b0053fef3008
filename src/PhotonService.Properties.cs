using Photon.Pun;

public partial class PhotonService
{
    /// <summary>
    /// The local player's custom property, or the type's default when it is unset or of another
    /// type.
    /// </summary>
    public T GetPlayerProperty<T>(string key)
    {
        return PhotonNetwork.LocalPlayer != null
            && PhotonNetwork.LocalPlayer.CustomProperties.TryGetValue(key, out object value)
            && value is T typed
            ? typed
            : default;
    }
}
