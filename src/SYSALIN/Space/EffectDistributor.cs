using Photon.Pun;
using UnityEngine;

namespace SYSALIN.Space
{
    
    /// <summary>
    /// Network-spawned holder that runs an effect on the OrbitObject it sits under.
    /// </summary>
    public class EffectDistributor : MonoBehaviourPun, IPunInstantiateMagicCallback
    {
        public int initTimestamp;
        public int destroyTimestamp;
        [SerializeReference] 
        public Effect effect;

        /// <summary>
        /// Runs the effect; once its Duration (milliseconds of server time) has passed since it
        /// started, it ends and its holder goes.
        /// </summary>
        public void Update()
        {
            effect.Update(Time.deltaTime);
            if (effect._effectActivated && effect.Duration > 0 && unchecked(PhotonNetwork.ServerTimestamp - effect.startTime) >= effect.Duration)
            {
                effect.TimerExpired = true;
                effect.Deactivate();
                Destroy(gameObject);
            }
        }

        public void OnPhotonInstantiate(PhotonMessageInfo info)
        {
            //Target is the object parent
            OrbitObject target = GetComponentInParent<OrbitObject>();
            
            // The target is passed as its own source, and the start time comes from the serialized
            // initTimestamp.
            effect.Activate(target, target, initTimestamp);
        }
    }
}
