using UnityEngine;

namespace SYSALIN.Client.Ship.Interactions
{
    /// <summary>
    /// The lever's value and how it turns the lever: leverValue (0 to 1) is mapped through
    /// rotationCurve into minRotation..maxRotation about rotationAxis of leverTransform.
    /// </summary>
    public partial class Lever
    {
        /// <summary>Current lever position between 0 and 1.</summary>
        public float leverValue;

        public override void Awake()
        {
            base.Awake();
            leverValue = startPosition;
            UpdateVisualLeverRotation();
        }

        public virtual void UpdateVisualLeverRotation()
        {
            if (leverTransform == null)
            {
                return;
            }
            float t = rotationCurve != null ? rotationCurve.Evaluate(leverValue) : leverValue;
            Vector3 euler = leverTransform.localEulerAngles;
            float angle = Mathf.Lerp(minRotation, maxRotation, t);
            switch (rotationAxis)
            {
                case Axis.X: euler.x = angle; break;
                case Axis.Y: euler.y = angle; break;
                default: euler.z = angle; break;
            }
            leverTransform.localEulerAngles = euler;
        }
    }
}
