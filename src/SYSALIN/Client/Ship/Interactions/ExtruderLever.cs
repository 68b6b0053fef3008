/*
 * Lever that also slides itself along one local axis. Each visual update lerps that axis between
 * minExtrusion and maxExtrusion, weighted by extrusionCurve evaluated at leverValue.
 */
using Client.Player.Interactions;
using UnityEngine;

namespace SYSALIN.Client.Ship.Interactions
{
    public class ExtruderLever : Lever
    {
        [SerializeField] public float maxExtrusion;
        [SerializeField] public float minExtrusion;
        [SerializeField] public Axis extrusionAxis;
        [SerializeField] public AnimationCurve extrusionCurve;

        /// <summary>
        /// Local position captured in Awake, before the first extrusion is applied.
        /// </summary>
        public Vector3 originalPosition;

        public override void Awake()
        {
            base.Awake();

            originalPosition = transform.localPosition;
            // The starting value comes from local z whatever the axis: z of -0.125 gives 1, z of 0
            // gives 0.5, and z of 0.125 gives 0.
            leverValue = (1 - ((gameObject.transform.localPosition.z + 0.125f) / 0.25f));
            UpdateVisualLeverRotation();
        }

        public override void UpdateVisualLeverRotation()
        {
            //Update rotation
            base.UpdateVisualLeverRotation();

            //Update Position
            Vector3 newPos = transform.localPosition;
            // Only the chosen axis is replaced; the others keep their current value. With min 0,
            // max 0.2 and a curve result of 0.5, the axis becomes 0.1.
            if(extrusionAxis == Axis.X)
            {
                newPos.x = Mathf.Lerp(minExtrusion, maxExtrusion, extrusionCurve.Evaluate(leverValue));
            }
            else if (extrusionAxis == Axis.Y)
            {
                newPos.y = Mathf.Lerp(minExtrusion, maxExtrusion, extrusionCurve.Evaluate(leverValue));
            }
            if (extrusionAxis == Axis.Z)
            {
                newPos.z = Mathf.Lerp(minExtrusion, maxExtrusion, extrusionCurve.Evaluate(leverValue));
            }
            transform.localPosition = newPos;
        }
    }
}
