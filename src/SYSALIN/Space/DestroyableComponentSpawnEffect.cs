/*
 * Plays a reveal animation on child mesh renderers by driving their _XraySlash material float
 * along a curve. timer counts seconds while it is zero or more, and -1 means idle. It starts at 0,
 * so the animation also plays from the first frame, and OnSpawn hides the renderers and restarts
 * it.
 */
using Photon.Pun;
using UnityEngine;
using UnityEngine.VFX;
using Random = UnityEngine.Random;

namespace SYSALIN.Space
{
    public class DestroyableComponentSpawnEffect : MonoBehaviour
    {
        [SerializeField]
        public string spawnVFXEvent;

        [SerializeField]
        public AnimationCurve animationCurve;

        [SerializeField]
        public float animationDuration;
        
        [SerializeField]
        public MeshRenderer[] animatedObjects;

        public float timer = 0;
        
        
        [SerializeField]
        public VisualEffect[] vfx;

        public void OnSpawn()
        {
            //Disable objects
            foreach (var meshRenderer in animatedObjects)
            {
                meshRenderer.enabled = false;
            }

            timer = 0;
        }


        // Update is called once per frame
        public void Update()
        {
            if (timer >= 0)
            {
                timer += Time.deltaTime;
                foreach (var meshRenderer in animatedObjects)
                {
                    // Reading material gives each renderer its own material instance; with a
                    // duration of 2 and a timer of 0.5, the curve is sampled at 0.25.
                    meshRenderer.material.SetFloat("_XraySlash", animationCurve.Evaluate(timer / animationDuration));
                    meshRenderer.enabled = true;
                }

                if (timer >= animationDuration)
                {
                    timer = -1;
                }
            }
        }

        public void Reset()
        {
            // Includes inactive children.
            vfx = GetComponentsInChildren<VisualEffect>(true);
            animatedObjects = GetComponentsInChildren<MeshRenderer>(true);
            
        }
    }
}
