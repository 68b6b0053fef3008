using Photon.Pun;

/// <summary>
/// Registers objects for Photon's callbacks.
/// </summary>
public static class PhotonUtility
{
    public static void Register(object target) => PhotonNetwork.AddCallbackTarget(target);

    public static void DeRegister(object target) => PhotonNetwork.RemoveCallbackTarget(target);

    /// <summary>
    /// Registers a room callback of type T that calls the handler when it fires; disposing the
    /// answer removes it.
    /// </summary>
    public static System.IDisposable RegisterRoomCallback<T>(System.Action<T> handler) where T : PhotonRoomCallback<T>, new()
    {
        var callback = new T();
        callback.Handler = handler;
        Register(callback);
        return new SYSALIN.HubSubscription(() => DeRegister(callback));
    }
}
