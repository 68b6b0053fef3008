/*
 * One news entry with its text, links and a texture. The texture is kept out of serialization and
 * released through Dispose.
 */
using DG.Tweening;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

namespace Client.Player.Interactions {
    [Serializable]
    public partial class OnlineNewsInfo : IDisposable
    {
        /// <summary>
        /// Starting size only. Unity's LoadImage resizes the texture to the decoded image.
        /// </summary>
        public const int IMAGE_WIDTH = 542;
        public const int IMAGE_HEIGHT = 329;
        public string lang;
        public string Title;
        public string Description;
        public string Link;
        public string DirectImageLink;

        /// <summary>
        /// Set by LoadImage or assigned from outside, and not serialized with the rest of the
        /// entry.
        /// </summary>
        [NonSerialized]
        public Texture2D Image;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // Unity's bool conversion is false for null or already destroyed textures. Because
            // Image is also cleared, calling Dispose a second time does nothing.
            if (Image)
            {
                MonoBehaviour.Destroy(this.Image);
                this.Image = null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadImage(byte[] bytes)
        {
            Image = new Texture2D(IMAGE_WIDTH, IMAGE_HEIGHT);
            Image.LoadImage(bytes);
        }
    }
}
