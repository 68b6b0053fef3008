/*
 * Inspector asset that supplies build-box visuals: a swap material, a material per item category,
 * prefabs per build size, and the rendering and light layers to use. GetCategoryMaterial and
 * GetMeshSetup scan their lists and return the first entry matching the key. When none matches,
 * they log an error against this asset.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SYSALIN.Ship.Hull;
using ResourceAssets;
using UnityEngine;
using UnityEngine.Rendering.HighDefinition;

namespace VFX
{
    [CreateAssetMenu(menuName = "CG/BuildBoxSetting")]
    public partial class BuildBoxVisualSettings : ScriptableObject
    {
        [SerializeField] public Material materialToSwap;

        /// <summary>
        /// Set while a build box using these settings fabricates; material swaps wait for it.
        /// </summary>
        [System.NonSerialized] public bool isFabricating;

        [SerializeField] public List<CategoryMaterialSetup> categoryMaterials = new List<CategoryMaterialSetup>();

        /// <summary>
        /// Starts with one entry per size so that each size resolves before any prefabs are
        /// assigned; the prefab fields stay null until set in the inspector.
        /// </summary>
        [SerializeField] public List<MeshSetup> meshSetups = new List<MeshSetup>()
        {
            new MeshSetup {size = BuildSize.Small},
            new MeshSetup {size = BuildSize.Medium},
            new MeshSetup {size = BuildSize.Large},
        };

        [SerializeField] public int renderingLayer = 2;

        [SerializeField] public LightLayerEnum lightLayer = LightLayerEnum.LightLayerDefault;

        public Material MaterialToSwap
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => materialToSwap;
        }

        public int RenderingLayer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => renderingLayer;
        }

        public LightLayerEnum LightLayer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => lightLayer;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Material GetCategoryMaterial(ECategory category)
        {
            for (int i = 0; i < categoryMaterials.Count; i++)
            {
                var setup = categoryMaterials[i];
                // With duplicate categories the earliest entry wins; a missing category returns
                // null.
                if (setup.Category == category)
                    return setup.material;
            }
            
            Debug.LogError($"There is no material for category {category}", this);
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MeshSetup GetMeshSetup(BuildSize size)
        {
            for (int i = 0; i < meshSetups.Count; i++)
            {
                var setup = meshSetups[i];
                if (setup.size == size)
                    return setup;
            }

            Debug.LogError($"There is no mesh setup for size {size}", this);
            // A missing size returns a default MeshSetup with null prefabs, so callers get no
            // exception here but have to check the prefabs.
            return default;
        }

        [Serializable]
        public struct CategoryMaterialSetup
        {
            public ECategory Category;
            public Material material;
        }

        [Serializable]
        public partial struct MeshSetup
        {
            public BuildSize size;
            public GameObject carriedMeshPrefab;
            public BuildBoxTimelineController buildBoxTimelinePrefab;
        }
    }
}
