using UnityEngine;

namespace SYSALIN.Core
{
    /// <summary>
    /// A group of particle effects played together, such as a muzzle flash.
    /// </summary>
    public class ParticleCore : MonoBehaviour
    {
        public void Play()
        {
            foreach (ParticleSystem particles in GetComponentsInChildren<ParticleSystem>(true))
            {
                particles.Play();
            }
        }
    }
}
