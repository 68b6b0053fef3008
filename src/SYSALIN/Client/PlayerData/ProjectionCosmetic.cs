/*
 * Describes a player projection cosmetic made of a texture, a material (the override if set, else
 * the shared default hologram material) and a list of animation modifiers. Reading
 * ProjectionMaterial runs each modifier's Initialize on that material. The icon and frame builders
 * look for the first texture-sheet modifier to decide how to cut the texture into sprites. Without
 * one, the icon covers the whole texture and the frame list is empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

namespace SYSALIN.Client.PlayerData
{
    [CreateAssetMenu(fileName = "PlayerProjection", menuName = "CG/Cosmetics/Player Projection")]
    public partial class ProjectionCosmetic : SelfReferencingScriptableObject
    {
        [FormerlySerializedAs("projectionTexture")] 
        public Texture2D ProjectionTexture;
        [SerializeField] public Material customMaterialOverride;
        
        /// <summary>
        /// SerializeReference keeps each entry's concrete modifier subclass, so the texture-sheet
        /// type test and each Initialize or Apply override act on the real type. The list may be
        /// null, and every reader here checks for that.
        /// </summary>
        [SerializeReference] public List<AnimationModifier> animationModifiers;

        [NonSerialized]
        public int IconFPS;

        /// <summary>
        /// The prefab this cosmetic spawns, one per ship rarity (indexed by the rarity value).
        /// </summary>
        [SerializeField] public GameObject[] spawnPrefab = new GameObject[0];
        
        
        public Material ProjectionMaterial
        {
            get
            {
                Material material;
                if (customMaterialOverride != null)
                    material = customMaterialOverride;
                else
                    material = SYSALIN.Client.Combat.PlayerDamageUtility.hologramProjectionDefaultMaterial;
                // Each read runs every modifier's Initialize again on the material it returns.
                // Material is a reference type, so the override asset or the shared default is
                // itself changed; for example, the sine modifier writes its starting offset here
                // and only animates in Apply after this has run. Because the local is passed by
                // ref, a modifier may also swap in another material, and that one is returned.
                if(animationModifiers != null)
                    foreach (var animationModifier in animationModifiers)
                        animationModifier.Initialize(ref material);
                return material;
            }
        }

        public List<AnimationModifier> AnimationModifiers
        {
            get
            {
                return animationModifiers;
            }
        }

        /// <summary>
        /// Returns the first texture-sheet modifier in list order, so later ones are ignored. A
        /// null list or no match gives false with a null out value.
        /// </summary>
        public bool TryGetTextureSheetAnimationModifier(out TextureSheetAnimationModifier textureSheetAnimationModifier)
        {
            if(animationModifiers != null)
                foreach (var animationModifier in animationModifiers)
                {
                    if (animationModifier is TextureSheetAnimationModifier)
                    {
                        textureSheetAnimationModifier = (TextureSheetAnimationModifier) animationModifier;
                        return true;
                    }
                }
            textureSheetAnimationModifier = null;
            return false;
        }
        
        public Sprite CreateIcon()
        {
            Sprite outSprite;
            // if there is an aniamtion modifier, grab the frame from it, if not just use the whole texture
            if (TryGetTextureSheetAnimationModifier(out var tdm))
            {
                IconFPS = tdm.FPS;
                
                // The rect starts at the texture's bottom-left corner and uses the column and row
                // counts as its width and height. The pivot is bottom-left and there is one pixel
                // per unit.
                outSprite =  Sprite.Create(ProjectionTexture,
                    new Rect(0, 0, tdm.ColumnImages, tdm.RowImages),
                    new Vector2(0, 0), 1f, 1, SpriteMeshType.FullRect);
            }
            else
            {
                // Covers the whole texture with a centered pivot. Pixels-per-unit equals the
                // width, so the sprite is one unit wide.
                outSprite = Sprite.Create(ProjectionTexture, new Rect(0, 0, ProjectionTexture.width, ProjectionTexture.height), new Vector2(0.5f, 0.5f),  ProjectionTexture.width);
            }

            return outSprite;
        }

        public List<(Sprite sprite, float duration)> CreateFrames()
        {
            List<(Sprite sprite, float duration)> frames = new();
            // if there is an aniamtion modifier, grab the frame from it
            if (TryGetTextureSheetAnimationModifier(out var tdm))
            {
                // Builds ColumnImages × RowImages frames, column first: with 2 columns and 3 rows
                // the order is (i,j) = (0,0),(0,1),(0,2),(1,0),(1,1),(1,2). Each rect starts at
                // (i·ColumnImages, j·RowImages) and is ColumnImages by RowImages in size.
                for (int i = 0; i < tdm.ColumnImages; i++)
                for (int j = 0; j < tdm.RowImages; j++)
                {
                    // Column is taken from the outer index i and row from the inner index j, so
                    // each grid cell gets its own rect.
                    var mat_x = (float)j;
                    var mat_y = (float)i;

                    var frame   = Sprite.Create(ProjectionTexture,
                        new Rect(mat_y * tdm.ColumnImages, mat_x * tdm.RowImages, tdm.ColumnImages, tdm.RowImages),
                        new Vector2(0, 0), 1f, 1, SpriteMeshType.FullRect);
                    // The list count before adding equals this frame's index, so only the frame at
                    // LingerFrameIndex gets its duration multiplied by LingerDuration. An index
                    // outside the grid leaves every frame at the base duration.
                    if(frames.Count == tdm.LingerFrameIndex)
                        frames.Add( (frame, 1f / tdm.FPS * tdm.LingerDuration) );
                    else 
                        frames.Add((frame, 1f / tdm.FPS));
                }
            }
                
            return frames;
        }

    }
}
