/*
 * Leans this transform from the ship's motion: roll follows yaw rate and pitch follows vertical
 * speed. Awake finds ship and engine in parents and sets reference maxima as half of engine plus
 * booster power per axis. Each physics step ApplyRoll and ApplyPitch rotate by a bounded step
 * toward a target built from those maxima and the ratio curves.
 */
using Gameplay.SpacePlatforms;
using Opsive.Shared.Events;
using UnityEngine;
using Gameplay.Power;

namespace Gameplay.Ship
{
    public class ShipAutoTilt : MonoBehaviour
    {
        public float pitchSpeed;
        public float pitchLimit;
        [Tooltip("Ratio of pitch to amount of Y movement")]
        public AnimationCurve pitchYRatio;
        
        public float rollSpeed;
        public float rollLimit;
        [Tooltip("Ratio of roll to amount of Y turn")]
        public AnimationCurve rollYRatio;
        
        public MovingSpacePlatform ship;
        public ShipEngine engine;

        public Vector3 maxVelocity;
        public Vector3 maxAngularVelocity;

        public void Awake()
        {
            if(ship==null) ship= gameObject.GetComponentInParent<MovingSpacePlatform>();
            if (engine==null) engine = gameObject.GetComponentInParent<ShipEngine>();
            // Example: engine thrust y 10 plus booster y 10 gives maxVelocity.y 10.
            float modifier = 0.5f;
            maxVelocity = new Vector3(
                (engine.EngineThrustPower.x + engine.BoosterThrustPower.x) * modifier,
                (engine.EngineThrustPower.y + engine.BoosterThrustPower.y) * modifier,
                (engine.EngineThrustPower.z + engine.BoosterThrustPower.z) * modifier);

            maxAngularVelocity = new Vector3(
                (engine.EngineTorquePower.x+engine.BoosterTorquePower.x) * modifier,
                (engine.EngineTorquePower.y+engine.BoosterTorquePower.y) * modifier,
                (engine.EngineTorquePower.z+engine.BoosterTorquePower.z) * modifier);
        }

        // Start is called before the first frame update
        public void Start()
        {
            
        }

        public void FixedUpdate()
        {
            ApplyRoll();
            ApplyPitch();
        }

        public void ApplyRoll()
        {
            // The target is rate × curve(rate / max) × 0.01 × rollLimit, compared with the
            // quaternion's z component. InverseLerp clamps the offset to 0..1 over ±rollLimit and
            // Lerp turns it into a step between −rollSpeed and +rollSpeed degrees: with limit 10
            // and speed 2, offset 0 rotates nothing and offset 10 or more rotates 2 degrees.
            float Amount = engine.ShipMovementController.angularVelocity.y;
            float YTorquePercent = (Amount*(rollYRatio.Evaluate(Amount/maxAngularVelocity.y)*0.01f));
            float offsetRotationAmount = (YTorquePercent * rollLimit) - transform.localRotation.z;
            float offsetRotationAmountNormal = Mathf.InverseLerp(-rollLimit, rollLimit, offsetRotationAmount);
            float rotationAmount = Mathf.Lerp(-rollSpeed, rollSpeed, offsetRotationAmountNormal);
            transform.Rotate(0,0, rotationAmount);
        }
        
        public void ApplyPitch()
        {
            // The absolute vertical speed is used, so rising and falling lean the same way.
            float Amount = Mathf.Abs(engine.ShipMovementController.velocity.y);
            float YForcePercent = (Amount*(pitchYRatio.Evaluate(Amount/maxVelocity.y)*0.01f));
            float offsetRotationAmount = (YForcePercent * pitchLimit) - transform.localRotation.x;
            float offsetRotationAmountNormal = Mathf.InverseLerp(-pitchLimit, pitchLimit, offsetRotationAmount);
            float rotationAmount = Mathf.Lerp(-pitchSpeed, pitchSpeed, offsetRotationAmountNormal);
            transform.Rotate(rotationAmount,0, 0);
        }

        public float GetPitchAngle()
        {
            // Scales the quaternion component by 1000 and moves it 100 toward zero without
            // overshoot: 0.05 reads as 0 and 0.2 as 100.
            return Mathf.MoveTowards(transform.localRotation.x * 1000, 0, 100);
        }
        
        public float GetRollAngle()
        {
            return Mathf.MoveTowards(transform.localRotation.z * 1000, 0, 100);
        }

        public void ResetRot()
        {
            transform.localRotation = Quaternion.identity;
        }
    }
}
