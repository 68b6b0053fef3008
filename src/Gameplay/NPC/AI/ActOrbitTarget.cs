/*
 * Move action that circles an orbit object. Activation picks a centre and a random flat or
 * vertical orbit. Each Tick recomputes the orbit path around the target's current position and
 * steers toward the path's current point. A steering instruction is kept first in the instruction
 * list, followed by the path calculator's own instructions, and Tick relies on that order.
 */
using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;
using SYSALIN.Space;
using SYSALIN.Ship;
using SYSALIN.Game;

namespace Gameplay.NPC.AI {
  public partial class ActOrbitTarget : ActBaseMove {

    public OrbitObject Target;
    public Vector3 OrbitCenter;
    public bool OrbitingWSPosition;

    public DataPathCalculatorOrbit orbitingPathData;

    public FITowardsTarget towardsTargetInstruction;

    /// <summary>
    /// Order matters here: the steering instruction must land at index 0 and the path's
    /// instructions after it, because Tick reads index 1.
    /// </summary>
    public override void Initialize(NpcAI ai) {
      base.Initialize(ai);

      if (this.towardsTargetInstruction == null) {
        this.towardsTargetInstruction = new FITowardsTarget();
      }
      this.towardsTargetInstruction.Initialize(ai);
      if (this.orbitingPathData == null) {
        this.orbitingPathData = new DataPathCalculatorOrbit();
      }

      this.instructionData.Add(this.towardsTargetInstruction);
      this.instructionData.AddRange(this.orbitingPathData.ExecuteInstructions);

      this.orbitingPathData.Initialize(ai);
    }

    /// <summary>
    /// Done once the target is gone or destroyed; orbiting has no other end.
    /// </summary>
    public override bool IsDone() {
      return this.Target == null
          || this.Target.IsDestroyed;
    }

    public override void Tick() {
      if (this.Target == null) {
        return;
      }

      // A failed path calculation leaves this tick's instructions unprocessed, and the next tick
      // tries again.
      if (
          this.orbitingPathData.CalculatePath(this.Target.transform.position)
          != StateBehaviourRunStatus.Success
      ) {
        this.ai.DebugLog("ActOrbit.Tick() Failed to calculate orbit path");
        return;
      }

      this.instructionsStatuses.Clear();
      this.overrideSpeedDirection = false;
      // The controller flies the first instruction, so it heads where the path's own instruction
      // (the second) steers: the orbit's current point.
      this.towardsTargetInstruction.DirectionOfTarget3D = this.instructionData[1].NextNear;

      SortNextInstructions(3);
      ProcessNextInstructions();
    }

    public void GenerateNewOrbit() {
      this.OrbitingWSPosition = false;
      Vector3 vToTarget = this.Target.transform.position
        - this.ai.AgentPosition;
      float distanceToTarget = vToTarget.magnitude;
      vToTarget.Normalize();
      // If a ray from the agent toward the target hits environment geometry first, the orbit is
      // centred on the hit point instead of the target and OrbitingWSPosition is set. Triggers are
      // ignored.
      this.OrbitingWSPosition = Physics.Raycast(
        this.ai.AgentPosition, vToTarget,
          out RaycastHit targetHit, distanceToTarget,
          GameplayManager.CHARACTER_ENVIRONMENT_LAYER_MASK,
          QueryTriggerInteraction.Ignore
      );
      this.OrbitCenter = this.OrbitingWSPosition
          ? targetHit.point : this.Target.transform.position;

      float random = Random.value;

      // Random.value lies in [0, 1], so values under 0.5 give a flat orbit and all the rest, 1
      // included, give a vertical one.
      if (random >= 0f && random < 0.5f) //flat orbit
      {
        this.GenerateNewFlatOrbit(this.Target.orbitRadius);
      }
      else if (random >= 0.5f) //vertical orbit
      {
        this.GenerateNewVerticalOrbit(this.Target.orbitRadius);
      }
    }

    /// <summary>
    /// Lays one interest point in a random horizontal direction from the centre. With radius 100,
    /// the point sits 100 units out and the leeway is 130.
    /// </summary>
    public void GenerateNewFlatOrbit(float radius) {
      Vector3 vFromTarget = Utils.RandomPointOnXZ();
      Vector3 posOnOrbit = this.OrbitCenter + (vFromTarget * radius);
      this.orbitingPathData.InterestPoints = new Vector3[1] {
        posOnOrbit
      };
      this.orbitingPathData.PathLeeway = radius * 1.3f;
      this.orbitingPathData.PathDiameter = 1;
      this.orbitingPathData.OrbitWSPlaneNormal = Vector3.up;
    }

    public void GenerateNewVerticalOrbit(float radius) {
      Vector3 vFromTarget = -this.Target.transform.up;
      // Tilts the target's down vector about its right axis by a whole-degree angle. Integer
      // Random.Range excludes its maximum, so the angle runs from -60 to 59.
      Vector3 vFromTargetFinal = Quaternion
          .AngleAxis(Random.Range(-60, 60), this.Target.transform.right)
          * vFromTarget;
      Vector3 posOnOrbit = this.OrbitCenter + (vFromTargetFinal * radius);
      this.orbitingPathData.InterestPoints = new Vector3[1] {
        posOnOrbit
      };
      this.orbitingPathData.PathLeeway = radius * 1.3f;
      this.orbitingPathData.PathDiameter = 1;
      this.orbitingPathData.OrbitWSPlaneNormal = this.Target.transform.right;
    }

    public override void Reset() {
      this.orbitingPathData.Reset();
    }

    /// <summary>
    /// Base data is written first and the orbit data after it; ReadData reads in the same order.
    /// </summary>
    public override void WriteData(PhotonStream stream, PhotonMessageInfo info) {
      base.WriteData(stream, info);
      this.orbitingPathData.WriteData(stream, info);
    }

    public override void ReadData(PhotonStream stream, PhotonMessageInfo info) {
      base.ReadData(stream, info);
      this.orbitingPathData.ReadData(stream, info);
    }

    /// <summary>
    /// Starts orbiting the target on a new orbit laid round it; false without one.
    /// </summary>
    public bool TryActivateAction(OrbitObject target) {
      // The target is stored before the null check, so a null argument also clears the current
      // target and makes IsDone true.
      this.Target = target;
      if (target == null) {
        return false;
      }
      Reset();
      GenerateNewOrbit();
      return true;
    }
  }
}
