/*
 * Spawns a copy of the intercept EVA module 300 units in front of this controller on Awake, and
 * ticks the module every frame, but only on the Photon master client. The module also carries the
 * shared intercept state over the Photon observable stream. The client that owns the view writes
 * the state, and every other client reads it.
 */
using SYSALIN.Client.Modules;
using SYSALIN.Space;
using UnityEngine;
using Photon.Pun;
using Photon.Realtime;

namespace SYSALIN.Client
{
    public class EVAInterceptController : ToolClasses.Singleton<EVAInterceptController>, IPunObservable
    {
        public InterceptEVAModule interceptEVAModule;

        public override void Awake()
        {
            // Places the copy along this transform's forward axis, with no rotation, and does not
            // keep the returned instance.
            Instantiate(interceptEVAModule.gameObject, this.transform.position + this.transform.forward * 300, Quaternion.identity);
        }

        public void Update()
        {
            // Only the host picks EVA targets; the others read its schedule from the stream.
            if (PhotonNetwork.IsMasterClient)
            {
                interceptEVAModule.TickModule();
            }
        }

        /// <summary>
        /// Photon calls this on the writing side and on the reading side, so the module's write and
        /// read must put values into the stream in the same order.
        /// </summary>
        public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            if (stream.IsWriting)
            {
                interceptEVAModule.WritePhotonStream(stream);
            }
            else
            {
                interceptEVAModule.ReadPhotonStream(stream);
            }
        }
    }

}
