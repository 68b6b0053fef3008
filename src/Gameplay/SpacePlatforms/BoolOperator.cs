/*
 * Base for networked bool gates whose bools are addressed by a byte index; subclasses supply the
 * index mapping and their own Photon stream sync.
 */
using SYSALIN.Client.Ship;
using IngameDebugConsole;
using Photon.Pun;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;

namespace Gameplay.SpacePlatforms {
    public abstract class BoolOperator : MonoBehaviourPun, IPunObservable {
        /// <summary>
        /// inputIndex is not read; callers get back whatever SetBoolState returns.
        /// </summary>
        public bool ChangeInputState(ChangeResponsiveBool input, byte inputIndex, bool newVal) {
            return input.SetBoolState(newVal);
        }
        
        [PunRPC]
        public void RequestInputStateChange(byte index, bool newVal) {
            // Only non-master clients apply the request; an index that IndexToBool maps to null is
            // dropped.
            if (PhotonNetwork.IsMasterClient) return;
            var target = IndexToBool(index);
            if (target == null) return;
            target.SetBoolState(newVal);
        }

        public abstract ChangeResponsiveBool IndexToBool(byte index);
        
        public abstract void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
    }
}
