/*
 * Move action that holds the ship still and turns it toward TargetLookRotation, running a
 * void-jump path calculation toward that vector first. It is done after one tick.
 */
using Photon.Pun;
using UnityEngine;

namespace Gameplay.NPC.AI {
  public partial class ActStopAndRotateTowards : ActBaseMove {
    public DataVoidJump voidJumpData;
    public FIStopAndRotateTo rotateTowardsInstruction;

    public Vector3 TargetLookRotation;

    /// <summary>
    /// The rotate instruction is created on demand and queued once here; Tick does not add it
    /// again.
    /// </summary>
    public override void Initialize(NpcAI ai) {
      base.Initialize(ai);

      if (this.rotateTowardsInstruction == null) {
        this.rotateTowardsInstruction = new FIStopAndRotateTo();
      }
      this.rotateTowardsInstruction.Initialize(ai);
      this.instructionData.Add(this.rotateTowardsInstruction);

      if (this.voidJumpData == null) {
        this.voidJumpData = new DataVoidJump();
      }
      this.voidJumpData.Initialize(ai);
    }

    public override void Tick() {
      // If the jump path for TargetLookRotation cannot be calculated, the tick ends without
      // processing instructions.
      if (this.voidJumpData.CalculatePath(this.TargetLookRotation)
          != StateBehaviourRunStatus.Success
      ) {
        this.ai.DebugLog(
          "ActStopAndLookTowards.Tick() Failed to calculate jump path"
        );
        return;
      }
      this.instructionsStatuses.Clear();

      SortNextInstructions(3);
      ProcessNextInstructions();
    }

    /*! Overriden IsDone method signalling that
     * this is a one time only action
    */
    public override bool IsDone() {
      return true;
    }

    public override void Reset() {
      this.voidJumpData.Reset();
    }

    /// <summary>
    /// Base data is written first and the jump data after it; ReadData reads in the same order.
    /// </summary>
    public override void WriteData(PhotonStream stream, PhotonMessageInfo info) {
      base.WriteData(stream, info);
      this.voidJumpData.WriteData(stream, info);
    }

    public override void ReadData(PhotonStream stream, PhotonMessageInfo info) {
      base.ReadData(stream, info);
      this.voidJumpData.ReadData(stream, info);
    }
  }
}
