using UnityEngine;
using UnityEngine.Serialization;

namespace SYSALIN.Graphics
{
    [ExecuteInEditMode]
    public partial class MeshBend : MonoBehaviour
    {
        /*##################################################################*/
        /*############### VFX BENDING CONTROLLER SCRIPT v1.2 ###############*/
        /*##################################################################*/

        /// <summary> VFX VARIABLES </summary> 

        [SerializeField] [FormerlySerializedAs("pointA")]
        public Transform PointA;

        [SerializeField] [FormerlySerializedAs("pointB")]
        public Transform PointB;

        public float                   VfxPhaseOffset;
        /// <summary>
        /// The lower bound keeps the control points off the end points; at 0 they would coincide
        /// and the curve derivative there would be zero.
        /// </summary>
        [Range(0.0001f, 1)] public float ControlPointLengthValue = 0.2f; //Avoid derivative by zero if == 0

        public MeshRenderer[] meshRenderers;


        /// <summary> BEAM "TIGHTEN UP" ANIMATION VARIABLES </summary>
        [SerializeField]
        public bool useTighten;

        [SerializeField]
        public float tightDuration = 0.8f;

        [SerializeField]
        public AnimationCurve tightCurve;

        [SerializeField]
        public Vector2 wobbleDefault;

                
        [FormerlySerializedAs("wobbleTarget")] [SerializeField]
        public Vector2 wobbleTight;
        public Vector2 m_WobbleTargetValue;        // storage for the (transient) targeted wobble value - used when fading from one tightened up state to another in the middle of transitioning
        
        
        
        public float m_tightStart = 0.0f;

        private Vector2 m_WobbleRestValue;         // the resting wobble captured at start, used as the target when the beam is reset

        public static readonly int wobbleId;
        public static readonly int primaryColorId;
        public static readonly int pointDistanceId;

        static MeshBend()
        {
            wobbleId        = Shader.PropertyToID("_Wobble");
            primaryColorId  = Shader.PropertyToID("_PrimaryColor");
            pointDistanceId = Shader.PropertyToID("_ConstantStepLength");
            pointAId        = Shader.PropertyToID("_PointA");
            pointBId        = Shader.PropertyToID("_PointB");
            PointAAId       = Shader.PropertyToID("_PointAA");
            PointBBId       = Shader.PropertyToID("_PointBB");
            phaseOffsetId   = Shader.PropertyToID("_PhaseOffset");
        }

        public static readonly int pointAId;
        public static readonly int pointBId;
        public static readonly int PointAAId;
        public static readonly int PointBBId;
        public static readonly int phaseOffsetId;



        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Start()
        {
            m_WobbleRestValue   = wobbleDefault;
            m_WobbleTargetValue = wobbleDefault;
        }



        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Update()
        {
            if (PointA == null || PointB == null) return;

            // Each control point sits a fraction of the way toward the other end; with A at 0, B
            // at 10 and 0.2, controlA is at 2 and controlB at 8.
            Vector3 controlA = PointA.position + (PointB.position - PointA.position) * ControlPointLengthValue; //Control point is a point to dictate what direction the shape should go
            Vector3 controlB = PointB.position + (PointA.position - PointB.position) * ControlPointLengthValue;


            if (useTighten)
            {
                // Ratio of elapsed to total transition time; with duration 0.8 and 0.4 s elapsed
                // it is 0.5. It keeps growing past 1, so the curve must hold its end value beyond
                // 1.
                float fadeRatio = (Time.time - m_tightStart) / tightDuration;

                //If ratio is 1 (final value), set the value that was being targeted as the default since it's now static
                // and then update the targeted value to the most recent value
                if (fadeRatio >= 1.0f)
                {
                    wobbleDefault     = m_WobbleTargetValue;
                    m_WobbleTargetValue = wobbleDefault;
                }

                Vector3 wobble = Vector3.Lerp(wobbleDefault, m_WobbleTargetValue, tightCurve.Evaluate(fadeRatio));

                foreach (MeshRenderer meshRenderer in meshRenderers)
                {
                    if (meshRenderer == null)
                    {
                        continue;
                    }

                    // Reading the existing block first keeps properties set elsewhere, such as the
                    // colour from UpdateBeamColor.
                    MaterialPropertyBlock propertyBlock = new MaterialPropertyBlock();
                    meshRenderer.GetPropertyBlock(propertyBlock);
                    propertyBlock.SetVector(wobbleId, wobble);
                    propertyBlock.SetVector(pointAId, PointA.position);
                    propertyBlock.SetVector(pointBId, PointB.position);
                    propertyBlock.SetVector(PointAAId, controlA);
                    propertyBlock.SetVector(PointBBId, controlB);
                    propertyBlock.SetFloat(phaseOffsetId, VfxPhaseOffset);
                    meshRenderer.SetPropertyBlock(propertyBlock);
                }
            }
            else
            {
                foreach (MeshRenderer meshRenderer in meshRenderers)
                {
                    if (meshRenderer == null)
                    {
                        continue;
                    }

                    MaterialPropertyBlock propertyBlock = new MaterialPropertyBlock();
                    meshRenderer.GetPropertyBlock(propertyBlock);
                    propertyBlock.SetVector(wobbleId, wobbleDefault);
                    propertyBlock.SetVector(pointAId, PointA.position);
                    propertyBlock.SetVector(pointBId, PointB.position);
                    propertyBlock.SetVector(PointAAId, controlA);
                    propertyBlock.SetVector(PointBBId, controlB);
                    propertyBlock.SetFloat(phaseOffsetId, VfxPhaseOffset);
                    meshRenderer.SetPropertyBlock(propertyBlock);
                }

                // Without tightening the beam is written once and the component disables itself,
                // so a moving PointA or PointB is not followed until it is re-enabled.
                enabled = false;
            }
        }


        public void UpdateBeamColor(Color color)
        {
            foreach (MeshRenderer meshRenderer in meshRenderers)
            {
                if (meshRenderer == null)
                {
                    continue;
                }

                MaterialPropertyBlock propertyBlock = new MaterialPropertyBlock();
                meshRenderer.GetPropertyBlock(propertyBlock);
                propertyBlock.SetColor(primaryColorId, color);
                meshRenderer.SetPropertyBlock(propertyBlock);
            }
        }

        //Set the target wobble value to the tight one, and start the transition
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void TightenBeam()
        {
            m_WobbleTargetValue = wobbleTight;
            // Restarting the clock begins a new fade from wobbleDefault to the tight value.
            m_tightStart      = Time.time;
        }

        //Set the target value to the default one, and start the transition
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ResetBeam()
        {
            // The target becomes the resting wobble captured at start, so the fade finishes at the
            // loosened value.
            m_WobbleTargetValue = m_WobbleRestValue;
            m_tightStart      = Time.time;
        }
    }
}
