/*
 * Keeps the AI's shared DataAttention current from sensing events and times a scan by tick count.
 * Initialize hooks the two check methods onto the NpcAI's engage and investigate events. These may
 * replace the attack target or set the investigate target. Tick counts ticks while a target is
 * held and raises mustUpdate when the count hits SCAN_FRAME_INTERVAL. That flag also blocks new
 * aggression targets until it is cleared. Only the tick count crosses Photon.
 */
using System;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Game.SpaceObjects.Controllers;
using SYSALIN.Space;
using Photon.Pun;
using UnityEngine;

/// <summary>
/// Scans the environment for a sutable target for an attack.
/// </summary>
namespace Gameplay.NPC.AI
{
    public partial class ActScanForTargets : BaseAction
    {
        public const int SCAN_FRAME_INTERVAL = 30;
        
        public TargetSelector   targetSelector;
        public DataAttention    attentionData;
        public int              currentScanTick = 0;

        public override void Initialize(NpcAI ai)
        {
            base.Initialize(ai);
            ai.OnTargetEngaged += CheckForAggressionTarget;
            ai.OnTargetInvestigating += CheckForInvestigationTarget;
        }

        public override void Tick() 
        {
            attentionData ??= GetSharedData<DataAttention>();
            // Losing the target restarts the count and drops any pending scan.
            if (attentionData.target == null)
            {
                currentScanTick = 0;
                mustUpdate = false;
                return;
            }

            // The count keeps rising past the interval, so the flag is raised once per stretch
            // with a target, on the 31st tick, until losing the target resets the count.
            if (mustUpdate == false && currentScanTick == SCAN_FRAME_INTERVAL)
            {
                mustUpdate = true;
            }          

            currentScanTick++;
        }
        public void CheckForInvestigationTarget(OrbitObject target)
        {
            if (target == null)
            {
                return;
            }
            attentionData ??= GetSharedData<DataAttention>();

            // PATTERN: Maybe the code that fires the events should handle validation (e.g. is the target already known)?
            // That way, when adding a target of a currently not handled target type, we don't have to edit code in
            // many places.
            if (target.SectorType == SectorType.HazardSector)
            {
                // A hazard-sector target is taken for investigation only when its health
                // controller reports Damaged and it is not already the attack or investigate
                // target. A missing controller counts as not damaged.
                if (target.SectorTargetHealthController?.State == TargetHealthState.Damaged
                    && target != attentionData.target && target != attentionData.investigateTarget)
                {
                    attentionData.investigateTarget = target;
                }
            }
        }
        
        public bool CheckForAggressionTarget(OrbitObject target)
        {
            attentionData ??= GetSharedData<DataAttention>();
            if (mustUpdate == false 
                && targetSelector.AllowedAttackTargets.Contains(target.TargetType) 
                && target != attentionData.target
                && target != attentionData.investigateTarget
                && IsInRange(target))
            {
                // With no current target the sensed one is taken. Otherwise it must have a higher
                // TargetType and be nearer the Anchor. True is returned for any target that passed
                // the filter, whether adopted or not.
                if (attentionData.target == null || target.TargetType > attentionData.target.TargetType)
                {
                    bool setToMachtingTarget = true;
                    if (attentionData.target != null)
                    {
                        var currentTargetDist = Vector3.Distance(attentionData.target.Position, Anchor.Position);
                        var sensedObjectDist  = Vector3.Distance(target.Position, Anchor.Position);
                        setToMachtingTarget   = sensedObjectDist < currentTargetDist;
                    }

                    if (setToMachtingTarget)
                    {
                        attentionData.target = target;
                    }
                }
                return true;
            }
            return false;
        }

        public bool IsInRange(OrbitObject target)
        {
            // Range is measured from the Anchor and must be strictly below DefaultDetectionRange.
            return (Vector3.Distance(target.Position, Anchor.Position) < DefaultDetectionRange);
        }

        public override bool IsDone() => !mustUpdate;

        public override void Reset()
        {
            base.Reset();
            // The selector is the inspector's and stays; the attention data is fetched again.
            attentionData = null;
            currentScanTick = 0;
        }

        public override void WriteData(PhotonStream stream, PhotonMessageInfo info)
        {
            base.WriteData(stream, info);
            stream.SendNext(currentScanTick);
        }

        public override void ReadData(PhotonStream stream, PhotonMessageInfo info)
        {
            base.ReadData(stream, info);
            currentScanTick = (int)stream.ReceiveNext();
        }
    }
}
