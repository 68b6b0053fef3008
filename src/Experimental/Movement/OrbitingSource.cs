/*
 * Each frame, in play mode and in the editor, derives orbit steering values for this body: a local
 * rotation direction from OrbitWSPlaneNormal and the current up, climb vectors from
 * PathCalculator, and up-vector targets blended through SmoothedDot and the
 * SmoothedOptimalUpWeight queue. Speed ramps toward MaxSpeed by Acceleration while Move is set,
 * and back toward zero when it is cleared. The derived vectors are only stored in serialized
 * fields. The transform changes only by spinning about its local Y axis while Speed is at least
 * 0.009.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Experimental.Movement
{
   [ExecuteInEditMode]
   public class OrbitingSource : MonoBehaviour
   {
      [SerializeField] public Vector3 OrbitWSPlaneNormal;
      [SerializeField] public float OrbitForwardDegrees;
      [SerializeField] public float OrbitRadius;
      [SerializeField] public Transform Target;
      [SerializeField] public float TangentFollowRange;
      [SerializeField] public Gameplay.NPC.AI.DataPathCalculatorOrbit PathCalculator;
      [SerializeField] public bool Move;
      [SerializeField] public float MaxSpeed;
      [SerializeField] public float Acceleration;
      [SerializeField] public float MinSpeedRatio;
      [SerializeField] public float RotationSpeedMax;
      [SerializeField] public float MaxSpeedRotationRatio;
      [SerializeField] public float MinRotatioRatio;
      [SerializeField] public bool ChangeOrbitNormal;
      [SerializeField] public Quaternion nextTargetRotation;
      [SerializeField] public float OrbitRotationSpeed;
      [SerializeField] public float InstanceOrbitNormalChangeChance;
      [SerializeField] public bool ChangeOrbitRadius;
      [SerializeField] public float OrbitChangeSpeed;
      [SerializeField] public float NextOrbitSize;
      [SerializeField] public float InstanceOrbitRadiusChangeChance;

      #region Public Properties
      public Quaternion Rotation {
        [MethodImpl(MethodImplOptions.NoInlining)] get => transform.rotation;
      }

      public Vector3 Position {
        [MethodImpl(MethodImplOptions.NoInlining)] get => transform.position;
      }

      public Vector3 Up {
        [MethodImpl(MethodImplOptions.NoInlining)] get => transform.up;
      }

      public Vector3 Forward {
        [MethodImpl(MethodImplOptions.NoInlining)] get => transform.forward;
      }

      [SerializeField] public float Speed;
      [SerializeField] public float TargetSpeed;
      [SerializeField] public float RotationSpeed;
      [SerializeField] public Vector3 OptimalRotationDirectionLocal;
      [SerializeField] public float OptimalRotationBoost;
      [SerializeField] public float OptimalRotationMinDegressForMaxWeight;
      [SerializeField] public Quaternion TargetRotation;
      [SerializeField] public Vector3 OptimalUpNextPoint;
      [SerializeField] public Vector3 OptimalUpEndTarget;
      [SerializeField] public Vector3 OptimalUp;
      [SerializeField] public float OptimalUpTargetNearTargetGlobalRatio;
      [SerializeField] public Vector3 TargetUp;
      [SerializeField] public float OptimalUpWeight;
      [SerializeField] public SYSALIN.Utils.SmoothingQueueFloat SmoothedOptimalUpWeight;
      [SerializeField] public float RotationDelta;
      [SerializeField] public Vector3 CurrentTargetUp;
      [SerializeField] public Vector3 TrueTargetUp;
#endregion
      #region Unity lifecycle
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Start() 
        {
            
        }

      /// <summary>
      /// Plain Vector3.Lerp: val is clamped to [0, 1] and the result is not normalized, so a blend
      /// of two unit vectors comes out shorter than one.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public static Vector3 RotationLerp(Vector3 a, Vector3 b, float val)
      {
         return Vector3.Lerp(a, b, val);
      }

      public static readonly Quaternion WorldUpQuat = Quaternion.AngleAxis(90.0f, Vector3.right);
      [SerializeField] public float OptimalUpBoost;
      [MethodImpl(MethodImplOptions.NoInlining)]
      public static float SmoothedDot(float val){
         // A cosine ease with 0 → 0, 0.5 → 0.5 and 1 → 1. Inputs are not clamped and the curve
         // repeats every 2 units, so -0.2 gives the same result as 0.2, and the output always lies
         // in [0, 1].
         return .5f - (.5f* Mathf.Cos((val * Mathf.PI)));
      }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Update()
      {
         // Cross(normal, up) already lies in the plane perpendicular to up. The result is taken
         // into local space and normalized, and it becomes a zero vector when the plane normal is
         // parallel to up.
         OptimalRotationDirectionLocal = transform.InverseTransformDirection(Vector3.ProjectOnPlane(Vector3.Cross(OrbitWSPlaneNormal, transform.up), transform.up)).normalized;
         var tran = transform;
         var right = tran.right;
         var up = tran.up;
         // Cross(right, right) is the zero vector, so this yields up scaled by OrbitRotationSpeed
         // * deltaTime, capped at 1; for example, 2 * 0.016 gives 0.032 * up.
         Vector3 curTargetPos = RotationLerp(Vector3.Cross(right, right), up, OrbitRotationSpeed*Time.deltaTime);
         
         var hit = PathCalculator.GetClimbVector(curTargetPos, curTargetPos.normalized, TangentFollowRange, 0, 0);
         
         if (Move)
         {
            var orbitForwardVectorLocal = Quaternion.AngleAxis(OrbitForwardDegrees, Vector3.up) * Vector3.forward;
            bool atMaxSpeed = Speed >= MaxSpeed;
            
            // Speed can overshoot by one step: with MaxSpeed 10, Speed 9.8 and Acceleration *
            // deltaTime 0.5, this gives 10.3, and the next frame sets exactly 10.
            TargetSpeed = atMaxSpeed ? MaxSpeed : Speed + (Acceleration*Time.deltaTime);
            // The setting divided by the angle in degrees between the orbit-forward and the
            // rotation direction. A zero angle makes this infinite, which the Clamp01 in
            // OptimalUpWeight caps at 1.
            OptimalRotationBoost = OptimalRotationMinDegressForMaxWeight / (Vector3.Angle(orbitForwardVectorLocal, OptimalRotationDirectionLocal));
            TargetRotation = Quaternion.LookRotation(OptimalRotationDirectionLocal, transform.up);
               
            
            Vector3 nextTargetPoint = RotationLerp(Vector3.Cross(right, right), up, OrbitRotationSpeed*Time.deltaTime);
            OptimalUpNextPoint = PathCalculator.GetClimbVector(nextTargetPoint, nextTargetPoint.normalized, TangentFollowRange,0,0).Obstacle;
            OptimalUpEndTarget = hit.Obstacle;
            OptimalUp = hit.Obstacle;
            // The argument shrinks as the squared distance from OptimalUp to Target grows, and it
            // is not clamped, so once it drops below zero SmoothedDot rises again.
            float target_near_target_global_ratio = SmoothedDot(1 - (.000009f*(5637+((Vector3.SqrMagnitude(OptimalUp-Target.position))))));
            OptimalUpTargetNearTargetGlobalRatio = target_near_target_global_ratio;
            TargetUp = (OptimalUp*target_near_target_global_ratio) + (transform.up * (1-target_near_target_global_ratio));
            // Clamp01(...) is multiplied by 15 before the addition, so this reduces to 2 +
            // Clamp01(...) and always lies in [2, 3].
            OptimalUpWeight = (30+Mathf.Clamp01(SmoothedDot((1-Vector3.Dot(orbitForwardVectorLocal, OptimalRotationDirectionLocal))) + OptimalRotationBoost)*15)/15;
            // A sample is added only when the queue already exists. On the first frame it is null,
            // so the sample is dropped and the next line creates the queue; sampling therefore
            // starts one frame later.
            float cw = SmoothedOptimalUpWeight?.Avg?.Add(OptimalUpWeight * Time.deltaTime * 5) ?? 0;
            SmoothedOptimalUpWeight = SmoothedOptimalUpWeight ?? new SYSALIN.Utils.SmoothingQueueFloat(15);
            RotationDelta = 0;
            // Until the queue reports Complete, RotationDelta stays 0 and the up blend below
            // leaves transform.up unchanged. An unknown state throws.
            switch (SmoothedOptimalUpWeight.state)
            {
               case SYSALIN.Utils.SmoothingQueueFloat.State.Incomplete:
                  break;
               case SYSALIN.Utils.SmoothingQueueFloat.State.Complete:
                  RotationDelta = (float) System.Math.Round(SmoothedOptimalUpWeight.Avg.Current, 12);
                  break;
               default:
                  throw new System.ArgumentOutOfRangeException();
            }
            OptimalUpBoost = SmoothedDot(RotationDelta);
            CurrentTargetUp = RotationLerp(transform.up, TargetUp, RotationDelta);
            // Because OptimalUpBoost always lies in [0, 1], the weight stays between 0.45e-9 and
            // 1e-9, so TrueTargetUp is practically CurrentTargetUp.
            TrueTargetUp = RotationLerp(CurrentTargetUp, nextTargetRotation * transform.up, (1 - (OptimalUpBoost*.55f)) * .000000001f);
         }
         else
         {
            bool atMinSpeed = Speed <= 0;
            // Speed can undershoot zero by one step: 0.1 - 0.5 gives -0.4, and the next frame
            // snaps it to 0. The spin below is skipped meanwhile.
            TargetSpeed = atMinSpeed ? 0 : Speed - (Acceleration * Time.deltaTime);
         }

         Speed = TargetSpeed;
         if (Speed >= .009)
         {
            // Rotate works in self space by default, so the body turns about its own Y axis by
            // (RotationSpeed + Speed) degrees per second.
            transform.Rotate(Vector3.up, (RotationSpeed*Time.deltaTime)+(Speed*Time.deltaTime));
         }
      }
      #endregion
   }
}
