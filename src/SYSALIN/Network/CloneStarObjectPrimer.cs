using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;

namespace SYSALIN.Network
{
    /// <summary>
    /// Summary: A Unity MonoBehaviour used to handle a SYSALIN Network CloneStarObject OnPhotonInstantiate call.
    /// </summary>
    [DisallowMultipleComponent]
    public partial class CloneStarObjectPrimer : MonoBehaviour, IPunInstantiateMagicCallback
    {
        /// <summary>
        /// Enumerator over the spawn payload, left for subclasses to read.
        /// </summary>
        public IEnumerator<object> InstantiationData;

        /// <summary>
        /// Empty virtual hooks. The base class performs no setup, so subclasses supply all
        /// behaviour.
        /// </summary>
        public virtual void Start() { }

        public virtual void OnPhotonInstantiate(PhotonMessageInfo info) { }
    }

    public class CloneStarModulePrimer : CloneStarObjectPrimer
    {

    }
}
