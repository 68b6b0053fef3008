/*
 * Move action that issues a stop instruction on each Tick and reports itself done at once, so it
 * runs as a one-shot step.
 */
using Photon.Pun;
using UnityEngine;

namespace Gameplay.NPC.AI {
  [System.Serializable]
  public class ActStop : ActBaseMove {

    public FIStop stopMovementInstuction = new FIStop();

    public override void Tick() {
      this.instructionsStatuses.Clear();
      this.overrideSpeedDirection = false;
      this.instructionData.Add(this.stopMovementInstuction);

      SortNextInstructions(3);
      ProcessNextInstructions();
    }

    /// <summary>
    /// Always done, so the action lasts a single tick.
    /// </summary>
    public override bool IsDone() {
      return true;
    }

    public override void Reset() {

    }

    public override void WriteData(PhotonStream stream, PhotonMessageInfo info) {
      base.WriteData(stream, info);
    }

    public override void ReadData(PhotonStream stream, PhotonMessageInfo info) {
      base.ReadData(stream, info);
    }
  }
}
