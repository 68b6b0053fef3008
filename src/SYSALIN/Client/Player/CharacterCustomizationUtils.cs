/*
 * Caches shader property IDs and applies cosmetic colour schemes, armor patterns and meshes to
 * skinned mesh renderers. ApplyColorScheme and ApplyArmorPattern write to each given renderer's
 * material and then to the matching shader globals, so a null or empty list changes only the
 * globals. ApplyMeshItem swaps the mesh on every renderer mapped to a category, recolours the
 * materials that expose the colour and pattern properties, and returns their materials in one
 * array keyed by the first renderer. ProjectionMaterialIndex picks a material from such an array
 * by the override-colour property.
 */
using ResourceAssets;
using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Client.Player
{
    public static class CharacterCustomizationUtils
    {
        public static readonly int ColorShaderID = Shader.PropertyToID("_Color");
        public static readonly int PrimaryColorShaderID = Shader.PropertyToID("_PrimaryColor");
        public static readonly int SecondaryColorShaderID = Shader.PropertyToID("_SecondaryColor");
        public static readonly int TertiaryColorShaderID = Shader.PropertyToID("_TertiaryColor");
        public static readonly int PatternShaderID = Shader.PropertyToID("_PatternArt");

        public static readonly int ProjColorID = Shader.PropertyToID("_HologramColor");
        public static readonly int OverrideColorShaderID = Shader.PropertyToID("_OverrideColorAmount");
        public static readonly int MaterialOverrideColorId = Shader.PropertyToID("_OverrideColor");
        public static Texture2D transparentTexture;

        public static Texture2D GetTransparentTexture()
        {
            // Built on the first call and cached in this static field; Unity's null check also
            // treats a destroyed texture as null, so it is rebuilt then.
            if (transparentTexture == null)
            {
                transparentTexture = new Texture2D(16,16); 
                transparentTexture.wrapMode = TextureWrapMode.Repeat;
                transparentTexture.SetPixel(0, 0, Color.white);
                transparentTexture.SetPixel(0, 1, new Color(0f, 0f, 0f, 0f));
                transparentTexture.SetPixel(1, 0, new Color(0f, 0f, 0f, 0f));
                transparentTexture.SetPixel(1, 1, new Color(0f, 0f, 0f, 0f));
                // Apply uploads the SetPixel changes to the GPU copy; without it they would not
                // show when sampled.
                transparentTexture.Apply();
            }
            
            return transparentTexture;
        }

        public static void ApplyArmorPattern(List<SkinnedMeshRenderer> skinnedMeshRenderers, ArmorPatternCosmetic armorPattern)
        {
            // A null pattern returns before any change; a null list skips only the per-renderer
            // loop, and the global below is still set.
            if (armorPattern == null) return;
            if(skinnedMeshRenderers != null)
            foreach (var rend in skinnedMeshRenderers)
            {
                if (rend == null) continue;

                // Renderer.material gives this renderer its own material instance, so other
                // renderers sharing the asset keep their texture.
                rend.material.SetTexture(PatternShaderID, armorPattern.PatternTexture);
            }
            Shader.SetGlobalTexture(PatternShaderID, armorPattern.PatternTexture);
        }

        /// <summary>
        /// No scheme (a preset that names none) leaves the renderers and the global colours as they
        /// are; so does no pattern in ApplyArmorPattern.
        /// </summary>
        public static void ApplyColorScheme(List<SkinnedMeshRenderer> skinnedMeshRenderers, ColorSchemeCosmetic colorScheme)
        {
            if (colorScheme == null) return;
            // With a null or empty list only the three global colours below change.
            if (skinnedMeshRenderers != null)
                foreach (var rend in skinnedMeshRenderers)
                {
                    if (rend == null) continue;

                    rend.material.SetColor(PrimaryColorShaderID, colorScheme.primary);
                    rend.material.SetColor(SecondaryColorShaderID, colorScheme.secondary);
                    rend.material.SetColor(TertiaryColorShaderID, colorScheme.tertiary);
                }
            Shader.SetGlobalColor(PrimaryColorShaderID, colorScheme.primary);
            Shader.SetGlobalColor(SecondaryColorShaderID, colorScheme.secondary);
            Shader.SetGlobalColor(TertiaryColorShaderID, colorScheme.tertiary);
        }

        public static Dictionary<Renderer, Material[]> ApplyMeshItem(IMeshCosmetic item, IUnlockableDataContainer category, ColorSchemeCosmetic colorScheme, ArmorPatternCosmetic armorPattern, Dictionary<IUnlockableDataContainer, List<SkinnedMeshRenderer>> meshRends)
        {
            // A category with no entry in meshRends returns null and changes nothing.
            if (meshRends.TryGetValue(category, out var set))
            {
                foreach (var rend in set)
                {
                    // Only the first mesh of the item is used.
                    rend.sharedMesh = item.Mesh[0];
                    // materials returns this renderer's material instances; each property is
                    // written only if the shader declares it, so colorScheme and armorPattern are
                    // read only for materials that have the matching property.
                    var rends = rend.materials;
                    for (int i = 0; i < rends.Length; i++)
                    {
                        if (rends[i].HasProperty(PrimaryColorShaderID))
                        {
                            rends[i].SetColor(PrimaryColorShaderID, colorScheme.primary);
                        }
                        if (rends[i].HasProperty(SecondaryColorShaderID))
                        {
                            rends[i].SetColor(SecondaryColorShaderID, colorScheme.secondary);
                        }
                        if (rends[i].HasProperty(TertiaryColorShaderID))
                        {
                            rends[i].SetColor(TertiaryColorShaderID, colorScheme.tertiary);
                        }
                        if (rends[i].HasProperty(PatternShaderID))
                        {
                            rends[i].SetTexture(PatternShaderID, armorPattern.PatternTexture);
                        }
                    }
                }
                
                // Two passes, first counting and then copying, both skipping null renderers.
                // Example: a set of two renderers with 2 and 1 materials gives a 3-slot array
                // ordered renderer by renderer.
                int count = 0;
                for (int i = 0; i < set.Count; i++)
                {
                    if (set[i] != null)
                        count += set[i].materials.Length;
                }
                Material[] materials = new Material[count];
                int index = 0;
                for (int i = 0; i < set.Count; i++)
                {
                    if (set[i] != null)
                        for (int j = 0; j < set[i].materials.Length; j++)
                            materials[index++] = set[i].materials[j];
                }

                // The single key is set[0], yet the array holds the materials of every renderer in
                // the set.
                return new Dictionary<Renderer, Material[]>() { { set[0], materials } };
            }

            return null;
        }
        
        /// <summary>
        /// Returns -1 for a null or empty array, otherwise the index of the first material with
        /// _OverrideColorAmount, else defaultIndex. Example: [plain, override] gives 1; [plain,
        /// plain] gives defaultIndex.
        /// </summary>
        public static int ProjectionMaterialIndex(Material[] materials, int defaultIndex = 0)
        {
            if (materials == null || materials.Length == 0) return -1;

            for (int i = 0; i < materials.Length; i++)
            {
                if (materials[i].HasProperty(OverrideColorShaderID))
                    return i;
            }

            return defaultIndex;
        }
    }
}
