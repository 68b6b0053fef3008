using UnityEngine;
using UnityEngine.UIElements;

namespace BufferedEvents.Impacts
{
    /// <summary>
    /// The settings a floating damage number is made with: its pool and document, the camera it
    /// scales by, its movement ranges, the quality bands (thresholds with their labels) and the time
    /// of the previous shot, which the number updates when it decides on horizontal movement.
    /// </summary>
    public class DamageGizmoSettings
    {
        public readonly VisualElementPool Pool;
        public readonly Camera Camera;
        public readonly float MaxVerticalAnimationMovement;
        public readonly float MaxHorizontalAnimationMovement;
        public readonly float MinVerticalAnimationMovement;
        public readonly float ShotsHorizontalMovementThreshold;

        /// <summary>
        /// When the previous shot was shown (Time.time); the next number reads and updates it.
        /// </summary>
        public float _timeLastShot;

        public readonly UIDocument Document;
        public readonly string DamageTypeClass;
        public readonly float AwfulMultiplierThreshold;
        public readonly float PoorMultiplierThreshold;
        public readonly float GoodMultiplierThreshold;
        public readonly float GreatMultiplierThreshold;
        public readonly string AwfulCombination;
        public readonly string PoorCombination;
        public readonly string AverageCombination;
        public readonly string GoodCombination;
        public readonly string GreatCombination;
        public readonly float MinDistanceScale;
        public readonly Vector2 MinMaxDistance;

        public DamageGizmoSettings(VisualElementPool pool, Camera camera, float maxVerticalAnimationMovement,
            float maxHorizontalAnimationMovement, float minVerticalAnimationMovement, float shotsHorizontalMovementThreshold,
            float timeLastShot, UIDocument document, string damageTypeClass, float awfulMultiplierThreshold,
            float poorMultiplierThreshold, float goodMultiplierThreshold, float greatMultiplierThreshold, string awfulCombination,
            string poorCombination, string averageCombination, string goodCombination, string greatCombination,
            float minDistanceScale, Vector2 minMaxDistance)
        {
            Pool = pool;
            Camera = camera;
            MaxVerticalAnimationMovement = maxVerticalAnimationMovement;
            MaxHorizontalAnimationMovement = maxHorizontalAnimationMovement;
            MinVerticalAnimationMovement = minVerticalAnimationMovement;
            ShotsHorizontalMovementThreshold = shotsHorizontalMovementThreshold;
            _timeLastShot = timeLastShot;
            Document = document;
            DamageTypeClass = damageTypeClass;
            AwfulMultiplierThreshold = awfulMultiplierThreshold;
            PoorMultiplierThreshold = poorMultiplierThreshold;
            GoodMultiplierThreshold = goodMultiplierThreshold;
            GreatMultiplierThreshold = greatMultiplierThreshold;
            AwfulCombination = awfulCombination;
            PoorCombination = poorCombination;
            AverageCombination = averageCombination;
            GoodCombination = goodCombination;
            GreatCombination = greatCombination;
            MinDistanceScale = minDistanceScale;
            MinMaxDistance = minMaxDistance;
        }
    }
}
