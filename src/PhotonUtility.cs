using Photon.Pun;

/// <summary>
/// Registers objects for Photon's callbacks.
/// </summary>
public static class PhotonUtility
{
    public static void Register(object target) => PhotonNetwork.AddCallbackTarget(target);

    public static void DeRegister(object target) => PhotonNetwork.RemoveCallbackTarget(target);
}
