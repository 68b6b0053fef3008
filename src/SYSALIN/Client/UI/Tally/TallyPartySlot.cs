/*
 * Serializable holder for one avatar GameObject; SetUser just activates it, and SetActive and
 * SetActiveAvatar both toggle that same object.
 */
using Photon.Realtime;
using UnityEngine;

namespace SYSALIN.Client.UI.Tally
{
    [System.Serializable]
    public class TallyPartySlot
    {
        [SerializeField] public GameObject avatarGameObject;

        public void SetUser(Photon.Realtime.Player photonPlayer)
        {
            SetActiveAvatar(true);
        }

        public void SetActive(bool enabled)
        {
            avatarGameObject.SetActive(enabled);
        }

        public void SetActiveAvatar(bool enabled)
        {
            avatarGameObject.SetActive(enabled);
        }


    }
}
