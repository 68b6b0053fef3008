/*
 * Asset data for an interaction prompt: a sprite, an off-centre display flag and the list of
 * interactions it describes.
 */
namespace Client.Player.Interactions
{
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    public partial class InteractionInfo : ScriptableObject
    {
        [SerializeField]
        public Sprite sprite;

        [SerializeField]
        public bool showOffCenter;

        public Sprite Sprite { [MethodImpl(MethodImplOptions.NoInlining)] get => this.sprite; }

        public List<InteractionDescription> Interactions;
    }
}
