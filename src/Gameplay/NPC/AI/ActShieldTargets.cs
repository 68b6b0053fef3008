/*
 * Adds shield hit points to each target once per trigger and reports the shielded list. mustUpdate
 * is the trigger that Tick consumes and IsDone inverts. Targets cross Photon as game object names,
 * which are looked up again on receipt.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Ship.Repair;
using SYSALIN.Space;
using Photon.Pun;
using UnityEngine;
using UnityEngine.Events;

namespace Gameplay.NPC.AI
{
    public class ActShieldTargets : BaseAction
    {
        public List<OrbitObject>                  Targets;
        public float                              ShieldHpPerCast;
        public Action<List<OrbitObject>> TargetsShielded;

        public override void Tick()
        {
            if (mustUpdate)
            {
                mustUpdate = false;
                foreach (OrbitObject target in Targets)
                {
                    // Each target's Shield is found among its children, and ShieldHpPerCast is
                    // added straight to its hit points.
                    Shield shieldController = target.GetComponentInChildren<Shield>();
                    shieldController.HitPoints += ShieldHpPerCast;
                }
                TargetsShielded?.Invoke(Targets);
            }
        }

        public override bool IsDone()
        {
            return !mustUpdate;
        }

        public override void Reset()
        {
            base.Reset();
            // Reset leaves an empty list rather than null, so Tick and WriteData can iterate it.
            Targets = new List<OrbitObject>();
        }

        public override void WriteData(PhotonStream stream, PhotonMessageInfo info)
        {
            base.WriteData(stream, info);

            stream.SendNext(Targets.Count);
            for (int i = 0; i < Targets.Count; i++)
            {
                stream.SendNext(Targets[i].gameObject.name);
            }
        }

        public override void ReadData(PhotonStream stream, PhotonMessageInfo info)
        {
            base.ReadData(stream, info);

            int shieldedCount = (int)stream.ReceiveNext();
            Targets = new List<OrbitObject>();
            for (int i = 0; i < shieldedCount; i++)
            {
                // Unresolved names, or objects without an OrbitObject, are dropped, so fewer
                // targets than the count sent may arrive.
                GameObject targetObject = GameObject.Find((string)stream.ReceiveNext());
                OrbitObject target = targetObject != null
                    ? targetObject.GetComponent<OrbitObject>()
                    : null;
                if (target != null)
                {
                    Targets.Add(target);
                }
            }
        }
    }
}
