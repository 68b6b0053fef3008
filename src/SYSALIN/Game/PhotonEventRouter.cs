using Photon.Pun;

namespace SYSALIN.Game
{
    /// <summary>
    /// Hands objects to Photon to receive its callbacks.
    /// </summary>
    public static class PhotonEventRouter
    {
        public static void AddCallbackTarget(object target)
        {
            PhotonNetwork.AddCallbackTarget(target);
        }

        public static void RemoveCallbackTarget(object target)
        {
            PhotonNetwork.RemoveCallbackTarget(target);
        }
    }
}
