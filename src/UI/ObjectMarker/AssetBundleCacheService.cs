using System.Collections.Generic;
using UnityEngine;

namespace UI.ObjectMarker
{
    /// <summary>
    /// Sprites from asset bundles, by name, as they were put in the cache. A name nobody put in
    /// gives an empty result.
    /// </summary>
    public class AssetBundleCacheService
    {
        /// <summary>
        /// The outcome of a lookup; Result is null when the sprite is not cached.
        /// </summary>
        public struct SpriteHandle
        {
            public Sprite Result;
        }

        public readonly Dictionary<string, Sprite> _sprites = new Dictionary<string, Sprite>();

        public void AddSprite(string name, Sprite sprite)
        {
            _sprites[name] = sprite;
        }

        public SpriteHandle GetSpriteFromBundle(string name)
        {
            _sprites.TryGetValue(name ?? string.Empty, out Sprite sprite);
            return new SpriteHandle { Result = sprite };
        }
    }
}
