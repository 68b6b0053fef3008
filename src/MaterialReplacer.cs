/*
 * Swaps one material for another across a set of mesh renderers and prepares those renderers'
 * layers. ReplaceMaterial filters each request through the build box settings and passes every
 * renderer to ReplaceRendererMaterial, which replaces the matching shared-material slots. The
 * FillRenderersArray context menu gathers renderers from this object and its children. It then
 * puts each one on layer 4 with an all-light-layers rendering mask, using SetRenderingLayers and
 * the generic bitmask helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering.HighDefinition;
using UnityEngine.Serialization;

public class MaterialReplacer : MonoBehaviour
{
    [SerializeField] public MeshRenderer[] renderers;
    [SerializeField] public VFX.BuildBoxVisualSettings materialToSwapEditorOnly;

    public void ReplaceMaterial(Material newMaterial, VFX.BuildBoxVisualSettings settings)
    {
        // This is to avoid flickering artifacts on screen. At the very start of the fade, don't replace material
        // If transition needs to be reverted, then it needs to be replaced.
        if (newMaterial != settings.materialToSwap || !settings.isFabricating)
        {
            for (int i = 0; i < renderers.Length; i++)
            {
                ReplaceRendererMaterial(renderers[i], newMaterial, settings.materialToSwap);
            }
        }
    }

    public void ReplaceRendererMaterial(Renderer rend, Material swapMaterial, Material materialToReplace)
    {
        // Every slot equal to materialToReplace is swapped. The array is copied and assigned back
        // whole, because editing the array returned by sharedMaterials does not change the renderer.
        for (int rendMatIndex = 0; rendMatIndex < rend.sharedMaterials.Length; ++rendMatIndex)
        {
            if (rend.sharedMaterials[rendMatIndex] == materialToReplace)
            {
                Material[] newMaterials = new Material[rend.sharedMaterials.Length];
                Array.Copy(rend.sharedMaterials, newMaterials, rend.sharedMaterials.Length);

                newMaterials[rendMatIndex] = swapMaterial;
                rend.sharedMaterials = newMaterials;
            }
        }
    }
    
    [ContextMenu("Get Renderers Array")]
    public void FillRenderersArray()
    {
        renderers = new MeshRenderer[0];
        
        List<MeshRenderer> renderersList = GetComponentsInChildren<MeshRenderer>().ToList();
        MeshRenderer ownRenderer = GetComponent<MeshRenderer>();
        if (ownRenderer != null)
        {
            renderersList.Add(ownRenderer);
        }

        renderers = renderersList.ToArray();
        
        foreach (var meshRenderer in renderers)
        {
            Debug.LogWarning("Setting Rendering Layers for the Mesh Renderer in " + meshRenderer.gameObject.name);
            SetRenderingLayers(meshRenderer, 4, LightLayerEnum.Everything);
        }
    }
    
    public void SetRenderingLayers(Renderer rend, int targetLayer, LightLayerEnum targetLightLayer)
    {
        // The renderer's object must carry an HDAdditionalMeshRendererSettings, whose
        // renderingLayerMask receives the computed mask.
        var additionalData = rend.GetComponent<HDAdditionalMeshRendererSettings>();

        Debug.LogWarning("Setting layer to : " + rend.gameObject.name);
        rend.gameObject.layer = targetLayer;

        RenderingLayerMask targetLayerMask = (RenderingLayerMask) targetLightLayer;
        int newBitmask = CalculateBitmask(0, targetLayerMask);
        additionalData.renderingLayerMask = (uint) newBitmask;
        
        // The assert reads the stored uint back as the light layer enum and logs in development
        // builds if it differs from targetLightLayer.
        Debug.Assert((LightLayerEnum) additionalData.renderingLayerMask == targetLightLayer);
    }

    /// <summary>
    /// Walks every nonzero value in the order Enum.GetValues returns. It ORs in the value equal to
    /// targetEnumValue and clears every other value. For flags 1, 2 and 4 with target 2, the result
    /// from 0 is 2. Because bits are cleared as well as set, values that share bits depend on this
    /// order, since a later value clears what an earlier one set.
    /// </summary>
    public int CalculateBitmask<T>(int currentBitmask, T targetEnumValue) where T : Enum
    {
            T[]   enumValues   = (T[])Enum.GetValues(typeof(T));
            
            foreach (var enumValue in enumValues)
            {
                int enumIntValue = Convert.ToInt32(enumValue);
                if (enumIntValue != 0)
                {
                    bool isBitSet = targetEnumValue.Equals(enumValue);
                    currentBitmask = SetBitmask(currentBitmask, enumIntValue, isBitSet);
                }
            }

            return currentBitmask;
    }
    
    public int SetBitmask(int bitmask, int bitVal, bool set)
    {
        // Example: bitmask 5 with bitVal 2 gives 7 when set and 5 when cleared. With bitVal 4
        // cleared, it gives 1.
        if( set == true ) bitmask |= bitVal;
        else bitmask &= ~bitVal;
        return bitmask;
    }
}
