/*
 * Counts the fuse sockets under a GameObject whose carrier is in the Removed state. For one to
 * four removed fuses it writes a fixed power warning into the costs block. Socket acquire and
 * remove events raise DataChanged so the count is redone.
 */
using SYSALIN.Client.Ship.Interactions;
using SYSALIN.Objects;
using Gameplay.Carryables;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using SYSALIN.Client.Player.Interactions;

namespace Client.Player.Interactions
{
    [Serializable]
    public class PowerFuseSocketContextModifier : ContextInfoModifier
    {
        public List<CarryablesSocketActor> powerFuseSocketActors;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Init(GameObject go)
        {
            // Passing true includes inactive children, so sockets on disabled objects are counted
            // too.
            var powerFuseSocketActors = go.GetComponentsInChildren<CarryablesSocketActor>(true);
            this.powerFuseSocketActors = powerFuseSocketActors.ToList();

            for (int i = 0; i < this.powerFuseSocketActors.Count; i++)
            {
                this.powerFuseSocketActors[i].AcquireCarryable += this.ChangeState;
                this.powerFuseSocketActors[i].OnRemoveCarryable += this.ChangeState;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ChangeState(ICarrier carrier, CarryableObject carryable, ICarrier previousCarrier)
        {
            // The arguments are ignored, and any acquire or remove leads to a full recount in
            // Modify.
            this.DataChanged?.Invoke();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Modify(ContextInfoViewModel c)
        {
            if (this.powerFuseSocketActors == null)
            {
                return;
            }

            int removed = 0;

            foreach(var socket in this.powerFuseSocketActors)
            {
                // Sockets with no carrier are not counted.
                if(socket.carrier != null && 
                   socket.carrier.CurrentState == SocketState.Removed)
                {
                    removed++;
                }
            }

            // Each case replaces CostsBlock, and zero or more than four removed leaves it as it
            // was. Two removed sockets give the momentary and overall reduction lines, and three
            // add the damaged reactor line.
            if (removed == 1)
            {
                c.CostsBlock = $"{Environment.NewLine}" +
                    $"<color=red><b>8 MW</b></color>";
            }
            else if(removed == 2)
            {
                c.CostsBlock = $"{Environment.NewLine}" +
                    $"<color=red><b>Momentary Power 8 MW</b></color>{Environment.NewLine}" +
                    $"<color=red> Overall Power Reduction 12 MW</color>";
            }
            else if(removed == 3)
            {
                c.CostsBlock = $"{Environment.NewLine}" +
                    $"<color=red><b>Momentary Power 8 MW</b></color>{Environment.NewLine}" +
                    $"<color=red>Overall Power Reduction 12 MW</color>{Environment.NewLine}" +
                    $"<color=red><b>Power Reactor</b> damaged</color>";
            }
            else if (removed == 4)
            {
                c.CostsBlock = $"<color=red>{Environment.NewLine}Power Reactor has failed!</color>";
            }
        }
    }
}
