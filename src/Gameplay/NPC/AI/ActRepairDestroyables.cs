/*
 * Heals a list of DestroyableComponents by a share of their maximum hit points once per trigger,
 * then reports the repaired list. BaseAction's mustUpdate is the trigger: Tick repairs and clears
 * it, and IsDone is true while it is clear. The list crosses Photon as game object names and is
 * rebuilt on receipt by looking those names up.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Ship.Repair;
using SYSALIN.Space;
using Photon.Pun;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    public class ActRepairDestroyables : BaseAction
    {
        public List<DestroyableComponent> Destroyables;
        public int HpPercentPerCast;
        public Action<List<DestroyableComponent>> DestroyablesRepaired;

        public override void Tick()
        {
            if (mustUpdate)
            {
                mustUpdate = false;
                for (int i = 0; i < Destroyables.Count; i++)
                {
                    // Dividing by 100f keeps the percentage fractional. For example, 25 percent of
                    // 400 maximum hit points adds 100.
                    Destroyables[i].AddHitPoints(Destroyables[i].MaxHitPointsValue * (HpPercentPerCast / 100f));
                }

                DestroyablesRepaired?.Invoke(Destroyables);
            }
        }

        public override bool IsDone()
        {
            return !mustUpdate;
        }

        public override void Reset()
        {
            base.Reset();
            Destroyables = null;
        }

        public override void WriteData(PhotonStream stream, PhotonMessageInfo info)
        {
            base.WriteData(stream, info);
            stream.SendNext(Destroyables.Count);
            for (int i = 0; i < Destroyables.Count; i++)
            {
                stream.SendNext(Destroyables[i].gameObject.name);
            }
        }

        public override void ReadData(PhotonStream stream, PhotonMessageInfo info)
        {
            base.ReadData(stream, info);

            int repairCount = (int)stream.ReceiveNext();
            Destroyables = new List<DestroyableComponent>();
            for (int i = 0; i < repairCount; i++)
            {
                // Names that match no object, or an object without a DestroyableComponent, are
                // skipped, so the rebuilt list can be shorter than the count sent.
                GameObject destroyableObject = GameObject.Find((string)stream.ReceiveNext());
                DestroyableComponent destroyable = destroyableObject != null
                    ? destroyableObject.GetComponent<DestroyableComponent>()
                    : null;
                if (destroyable != null)
                {
                    Destroyables.Add(destroyable);
                }
            }
        }
    }
}
