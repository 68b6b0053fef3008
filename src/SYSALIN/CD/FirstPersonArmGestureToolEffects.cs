/*
 * Turns the root particle object on or off when the tool becomes active, if one is assigned.
 */
using UnityEngine;

namespace SYSALIN.CD
{

    public class FirstPersonArmGestureToolEffects : MonoBehaviour
    {
        [SerializeField] public ParticleSystem rootParticles;


        public void SetToolActive(bool active)
        {
            if (rootParticles)            
                rootParticles.gameObject.SetActive(active);
        }
    }
    
}
