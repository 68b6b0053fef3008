/*
 * Dresses a squad NPC from serialized cosmetic references. Start builds meshRends, mapping the
 * helmet, shoulder, chest and suit references to their renderers (the suit to two), then pushes
 * the default colour scheme and pattern, which sets only shader globals since empty lists are
 * passed. SetItem routes mesh cosmetics through ApplyMeshItem and hands the resulting
 * renderer-to-materials map to the projection controller; colour schemes and patterns again reach
 * only the globals. SetItem reads meshRends, so Start must have run first.
 */
using Opsive.Shared.Utility;
using ResourceAssets;
using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Client.Player
{
    /// <summary>
    /// NPC Customization for grunt squad members
    /// </summary>
    public class NPCCharacterCustomization : MonoBehaviour
    {
        [Header("Projection variation")]
        [SerializeField]
        public PlayerCharacterProjectionController projectionController;

        [Header("Head/Helmet renderers")]
        [SerializeField]
        public SkinnedMeshRenderer helmetRenderer;

        [Header("Shoulder/Detail")]
        [SerializeField]
        public SkinnedMeshRenderer shoulderRenderer;

        [Header("Chest/Bust/Collar/Torso renderers")]
        [SerializeField]
        public SkinnedMeshRenderer chestRenderer;
        [Header("Suit renderers")]
        [SerializeField]
        public SkinnedMeshRenderer suitRenderer;
        [SerializeField]
        public SkinnedMeshRenderer armRenderer;

        [SerializeField, UnityEngine.Serialization.FormerlySerializedAs("colorPreset")]
        public ColorSchemeCosmeticRef colorSchemePreset;
        [SerializeField]
        public ArmorPatternCosmeticRef patternPreset;
        [SerializeField]
        public ProjectionColorCosmeticRef projectionColor;
        [SerializeField]
        public ProjectionCosmeticRef projection;

        [SerializeField]
        public HelmetCosmeticRef helmet;
        [SerializeField]
        public ShoulderCosmeticRef shoulder;
        [SerializeField]
        public ChestCosmeticRef chest;
        [SerializeField]
        public SuitCosmeticRef suit;

        /// <summary>
        /// Keys are the cosmetic reference objects themselves; SetItem changes meshes only for a
        /// category equal to one of these keys.
        /// </summary>
        public Dictionary<IUnlockableDataContainer, List<SkinnedMeshRenderer>> meshRends;

        public void Start()
        {
            meshRends = new Dictionary<IUnlockableDataContainer, List<SkinnedMeshRenderer>>
            {
                { helmet, new List<SkinnedMeshRenderer> { helmetRenderer } },
                { shoulder, new List<SkinnedMeshRenderer> { shoulderRenderer } },
                { chest, new List<SkinnedMeshRenderer> { chestRenderer } },
                { suit, new List<SkinnedMeshRenderer> { suitRenderer, armRenderer } }
            };

            UpdateRenderMaterial();
        }

        /// <summary>
        /// Called at start to make sure the material is assigned to the skinned mesh renderer
        /// </summary>
        public void UpdateRenderMaterial()
        {
            //Set to default
            CharacterCustomizationUtils.ApplyColorScheme(new List<SkinnedMeshRenderer>(), colorSchemePreset.GetDefault());
            // Empty lists mean no renderer is touched here; only the shader globals change.
            CharacterCustomizationUtils.ApplyArmorPattern(new List<SkinnedMeshRenderer>(), patternPreset.GetDefault());
        }

        public void SetItem(IResourceAsset obj, IUnlockableDataContainer category)
        {
            if (obj is IMeshCosmetic meshAsset)
            {
                // The scheme and pattern passed are the category's equipped item cast with as,
                // which yields null when it is not of that type. For a category missing from
                // meshRends, ApplyMeshItem returns null and that null is what the controller
                // receives.
                var renderers = CharacterCustomizationUtils.ApplyMeshItem(meshAsset, category, category.Equipped as ColorSchemeCosmetic, category.Equipped as ArmorPatternCosmetic, meshRends);
                projectionController.SetMaterialRenderers(renderers);
                projectionController.UpdateMaterialIndex();
            }

            if (obj is ColorSchemeCosmetic colorSchemeCosmetic)
            {
                // A null renderer list means only the shader globals change.
                CharacterCustomizationUtils.ApplyColorScheme(null, colorSchemeCosmetic);
            }
            else if (obj is ArmorPatternCosmetic armorPattern)
            {
                CharacterCustomizationUtils.ApplyArmorPattern(null, armorPattern);
            }
        }
    }
}
