/*
 * A defaultable container of player flashlights that can regenerate each def's icon from its light
 * cookie thumbnail.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace ResourceAssets
{
    [CreateAssetMenu(menuName = "CG/Containers/PlayerCustomization/PlayerFlashlightContainer")]
    public class PlayerFlashlightContainer : DefaultableResourceAssetContainer<PlayerFlashlightContainer, PlayerFlashlight, PlayerFlashlightDef>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RebuildIconsFromTextures()
        {
            foreach (var vFlashlightDef in Assets)
            {
                var vTexture = vFlashlightDef.resource.lightCookie.GetThumbnailAsTexture2D();
                // Defs whose cookie yields no thumbnail keep their current icon.
                if (vTexture == null)
                    continue;
                // The sprite spans the whole texture with a centered pivot.
                vFlashlightDef.SetIcon(Sprite.Create(vTexture, new Rect(0, 0, vTexture.width, vTexture.height), new Vector2(0.5f, 0.5f)));
            }
        }
    }
}
