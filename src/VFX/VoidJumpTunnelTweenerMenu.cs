/*
 * Animates the same tunnel shader without jump states. Start takes this renderer's own material
 * instance, and Update writes the oscillating twist frequency and an accumulated time value every
 * frame.
 */
using UnityEngine;

namespace VFX
{
    public class VoidJumpTunnelTweenerMenu : MonoBehaviour
    {
        public Material _tunnelMaterial;
        [SerializeField]
        public Renderer   tunnelRenderer;
        [SerializeField] 
        public float rotationSpeed;
        [SerializeField] 
        public float oscillateMultiplier;

        [SerializeField] 
        public float timeMultiplier;

        public float _animTime;

        public static readonly int TwistFrequency          = Shader.PropertyToID("_TwistFrequency");
        public static readonly int Time_ID                 = Shader.PropertyToID("Time_");

        public void Start()
        {
            _tunnelMaterial = tunnelRenderer.material;
        }

        public void Update()
        {
            float timeVal = Time.time;
            float speedVal = Oscillate(timeVal, 0.5f);

            _tunnelMaterial.SetFloat(TwistFrequency, Oscillate(timeVal, 0.1f + speedVal));
            // The time advance is delta × oscillateMultiplier × speedVal × timeMultiplier, with no
            // ramp factor, so speed follows Oscillate alone, between 0.27 and 0.93 times the fixed
            // multipliers.
            _tunnelMaterial.SetFloat(Time_ID, _animTime += (Time.deltaTime * oscillateMultiplier * speedVal * timeMultiplier));


        }

        public float Oscillate(float time, float speed)
        {
            return 0.6f + Mathf.Cos(time * speed + Mathf.Sin(time * speed * 0.5f + 23.94f)) * 0.33f;

        }
    }
}
