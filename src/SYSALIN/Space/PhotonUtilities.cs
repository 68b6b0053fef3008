using Photon.Pun;

namespace SYSALIN.Space
{
    /// <summary>
    /// Small lookups on Photon views.
    /// </summary>
    public static class PhotonUtilities
    {
        /// <summary>
        /// The view's owner actor number and view id; both int.MinValue when there is no view.
        /// </summary>
        public static void GetOwnerActorNumberAndViewID(PhotonView view, out int ownerActorNumber, out int viewID)
        {
            if (view == null)
            {
                ownerActorNumber = int.MinValue;
                viewID = int.MinValue;
                return;
            }

            ownerActorNumber = view.OwnerActorNr;
            viewID = view.ViewID;
        }
    }
}
