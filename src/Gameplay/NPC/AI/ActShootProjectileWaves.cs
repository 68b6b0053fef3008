/*
 * Fires projectiles in waves from chosen barrels while mustUpdate is set. Each wave starts at a
 * random position in ShotIndices and steps through it as a ring, firing once ShotDelay has passed
 * since the wave's timestamp. When shotsFired reaches ShotsPerWave, the wave flags reset and
 * control passes to nextAction, or the action ends if there is none. Reset and OnActionEnd clear
 * the wave state. WriteData and ReadData carry it over Photon in a fixed order.
 */
using System.Collections.Generic;
using SYSALIN.Space;
using Photon.Pun;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.Serialization;

namespace Gameplay.NPC.AI
{
    public partial class ActShootProjectileWaves : ActAttack
    {
        public List<int>    ShotIndices;
        public float        CooldownBetweenWaves;
        public int          ShotsPerWave;

        public int lastShotTimestamp = 0;
        public int currentShotIndex = 0;
        public bool onCooldown = false;
        public bool newWave = true;

        public override void Tick()
        {
            if(mustUpdate)
            {
                // While the action faces the target and the movement controller is beyond Idle,
                // the aim is set to the target position with the gun's spread and pushed to the AI
                // as its move target.
                if (targetFacing && towardsTargetInstruction != null && Mc.StateController.CurrentState > MovementController.States.Idle)
                {
                    towardsTargetInstruction.DirectionOfTarget3D = Gun.GetPositionWithSpread(Target.Position);
                    
                    AI.PushMoveTarget(towardsTargetInstruction.RelativePosition);
                }

                // The timestamp is stamped and the start index chosen at the start of each wave,
                // while onCooldown is not yet set.
                if (!onCooldown && newWave)
                {
                    lastShotTimestamp = PhotonNetwork.ServerTimestamp;
                    // Random.Range with int bounds excludes the maximum, so the start index runs
                    // from 0 to Count-1.
                    currentShotIndex = UnityEngine.Random.Range(0, ShotIndices.Count);
                    newWave = false;
                }

                if (newWave == false)
                {
                    onCooldown = true;

                    int nowTimestamp = PhotonNetwork.ServerTimestamp;
                    // ServerTimestamp is in milliseconds and ShotDelay in seconds. For example, a
                    // ShotDelay of 0.25 fires once 250 ms have passed.
                    if (nowTimestamp - lastShotTimestamp >= ShotDelay * 1000)
                    {
                        Gun.ShootBarrelsDirectly(Target, Gun.BarrelsWithProjectiles[ShotIndices[currentShotIndex]]);
                        currentShotIndex++;
                        // Wraps the index. With three entries, 2 steps to 3 and goes back to 0.
                        if (currentShotIndex >= ShotIndices.Count)
                        {
                            currentShotIndex = 0;
                        }

                        // At ShotsPerWave the flags are set so the next tick starts a new wave.
                        if (++shotsFired >= ShotsPerWave)
                        {
                            onCooldown = false;
                            newWave = true;
                        }
                    }
                }

                // The hand-over makes nextAction the AI's active action, initialises it and
                // synchronises actions. Without a next action, mustUpdate is cleared, which IsDone
                // reports as done.
                if (shotsFired == ShotsPerWave)
                {
                    if (nextAction == null)
                    {
                        mustUpdate = false;
                        return;
                    }

                    ai.ActiveAction = nextAction;
                    ai.ActiveAction.Initialize(ai);
                    SynchronizeActions();
                }
            }
        }

        public override bool IsDone()
        {
            return !mustUpdate;
        }

        public override void Reset()
        {
            base.Reset();
            ShotIndices = null;
            CooldownBetweenWaves = 0;
            ShotsPerWave = 0;

            lastShotTimestamp = 0;
            currentShotIndex = 0;
            onCooldown  = false;
            newWave     = true;
        }

        public override void OnActionEnd()
        {
            ShotIndices = null;
            CooldownBetweenWaves = 0;
            ShotsPerWave = 0;

            lastShotTimestamp = 0;
            currentShotIndex = 0;
            onCooldown  = false;
            newWave     = true;
        }

        public override void WriteData(PhotonStream stream, PhotonMessageInfo info)
        {
            base.WriteData(stream, info);

            // ReadData must read the same values in this order and with the same types, or the
            // stream is misread.
            stream.SendNext(CooldownBetweenWaves);
            stream.SendNext(ShotIndices.Count);
            for (int i = 0; i < ShotIndices.Count; i++)
            {
                stream.SendNext(ShotIndices[i]);
            }

            stream.SendNext(ShotsPerWave);

            stream.SendNext(lastShotTimestamp);
            stream.SendNext(currentShotIndex);
            stream.SendNext(onCooldown);
            stream.SendNext(newWave);
        }

        public override void ReadData(PhotonStream stream, PhotonMessageInfo info)
        {
            base.ReadData(stream, info);

            CooldownBetweenWaves = (float)stream.ReceiveNext();
            int indicesCount = (int)stream.ReceiveNext();
            ShotIndices = new List<int>();
            for (int i = 0; i < indicesCount; i++)
            {
                ShotIndices.Add((int)stream.ReceiveNext());
            }

            ShotsPerWave = (int)stream.ReceiveNext();

            lastShotTimestamp = (int)stream.ReceiveNext();
            currentShotIndex = (int)stream.ReceiveNext();
            onCooldown = (bool)stream.ReceiveNext();
            newWave = (bool)stream.ReceiveNext();
        }
    }
}
