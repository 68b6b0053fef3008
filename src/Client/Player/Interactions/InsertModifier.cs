/*
 * Inserts a fixed text into one field of the context info, chosen by index. It has no source to
 * watch, so Init does nothing and DataChanged is never raised.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using SYSALIN.Client.Player.Interactions;

namespace Client.Player.Interactions
{
    [Serializable]
    public class InsertModifier : ContextInfoModifier
    {
        public int index;
        public string text;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public InsertModifier(int index, string text)
        {
            this.index = index;
            this.text = text;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Init(GameObject go)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Modify(ContextInfoViewModel c)
        {
            // Index 0 appends to the header after a space, so "Cannon" plus "II" gives "Cannon
            // II". Index 1 appends to the subtitle with no space. Any other value, negative ones
            // included, appends to the costs block.
            if(this.index == 0)
            {
                c.Header += $" {this.text}";
            }
            else if(this.index == 1)
            {
                c.Subtitle += $"{this.text}";
            }
            else
            {
                c.CostsBlock += $"{this.text}";
            }
        }
    }
}
