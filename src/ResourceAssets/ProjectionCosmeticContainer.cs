/*
 * A defaultable container of projection cosmetics. On load, it checks every projection material
 * against a list of allowed shaders. Any material matching none gets a rig set up from the default
 * projection material. It can also rebuild icons from each projection texture's thumbnail.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;



namespace ResourceAssets
{
    [CreateAssetMenu(menuName = "CG/Containers/PlayerCustomization/ProjectionCosmeticContainer")]
    public class ProjectionCosmeticContainer : 
        DefaultableResourceAssetContainer<ProjectionCosmeticContainer, SYSALIN.Client.PlayerData.ProjectionCosmetic, ProjectionCosmeticDef>, ICosmeticsContainer
    {
        public List<Shader> PossibleProjectionShaders;

        [SerializeField] public Material defaultProjectionMaterial;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Material GetDefaultMaterial() => defaultProjectionMaterial;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnContainerInstanceLoaded()
        {
            // Base loading runs before the materials are checked.
            base.OnContainerInstanceLoaded();
            foreach (var vProjectionCosmeticDef in Assets)
            {
                // Asserts that each def has a resource and a material before they are dereferenced
                // below.
                ARAssertV2.AgainstNullReference(vProjectionCosmeticDef.resource);
                ARAssertV2.AgainstNullReference(vProjectionCosmeticDef.resource.ProjectionMaterial);

                // Materials already using one of the allowed shaders are left untouched.
                if (vProjectionCosmeticDef.resource.ProjectionMaterial.MatchAnyShaders(PossibleProjectionShaders.AsSpan()) == false)
                {
                    // The default material and the resource's projectionFind value drive the rig
                    // setup.
                    vProjectionCosmeticDef.resource.ProjectionMaterial.TryInitAdvancedFakeMaterialRig(
                        defaultProjectionMaterial,
                        vProjectionCosmeticDef.resource.projectionFind
                    );
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RebuildIconsFromTextures()
        {
            foreach (var vProjectionCosmeticDef in Assets)
            {
                var vTexture = vProjectionCosmeticDef.resource.ProjectionTexture.GetThumbnailAsTexture2D();
                // Defs whose texture yields no thumbnail keep their current icon.
                if (vTexture == null)
                    continue;
                vProjectionCosmeticDef.SetIcon(Sprite.Create(vTexture, new Rect(0, 0, vTexture.width, vTexture.height), new Vector2(0.5f, 0.5f)));
            }
        }
    }
}
