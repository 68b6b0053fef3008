/*
 * Shows a resource container's fill level as the subtitle, so Amount 40 and MaxAmount 100 give
 * "40/100". It subscribes to nothing, so the text only changes when something else rebuilds the
 * model.
 */
using SYSALIN.Ship.Object;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using SYSALIN.Client.Player.Interactions;

namespace Client.Player.Interactions
{
    [Serializable]
    public class ResourceContainerContextModifier : ContextInfoModifier
    {
        public ResourceContainer container;
        public GameObject go;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Init(GameObject go)
        {
            // Takes the first ResourceContainer on the GameObject or its children. If none is
            // found, Modify does nothing.
            this.container = go.GetComponentInChildren<ResourceContainer>();
            this.go = go;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Modify(ContextInfoViewModel c)
        {
            if (this.container == null)
            {
                return;
            }

            c.Subtitle = $"{this.container.Amount}/{this.container.MaxAmount.Value}";   
        }
    }
}
