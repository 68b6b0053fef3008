/*
 * Offers the same full-screen pass as a volume component, listed under
 * Post-processing/Accessibility. Setup makes a material from the Hidden/AccessibilityPP shader.
 * Render binds the camera's source as the global _InputTexture and draws that material over the
 * destination after HDRP post-processing. Cleanup destroys the material. If the shader is missing,
 * no material exists, so IsActive stays false and Render returns at once.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.HighDefinition;

[Serializable, VolumeComponentMenu("Post-processing/Accessibility")]
public sealed class AccessibilityVolumeComponent : CustomPostProcessVolumeComponent, IPostProcessComponent
{
    /// <summary>
    /// Cached shader property ID for _Gamma, so the property can be addressed without a string
    /// lookup.
    /// </summary>
    public static readonly int BrightnessID = Shader.PropertyToID("_Gamma");

    public Material _material;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool IsActive() => _material != null;

    public override CustomPostProcessInjectionPoint injectionPoint => 
        CustomPostProcessInjectionPoint.AfterPostProcess;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void Setup()
    {
        if (Shader.Find("Hidden/AccessibilityPP") != null)
            _material = new Material(Shader.Find("Hidden/AccessibilityPP"));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void Render(
        CommandBuffer cmd, 
        HDCamera camera, 
        RTHandle source, 
        RTHandle destination)
    {
        if (_material == null)
            return;

        cmd.SetGlobalTexture("_InputTexture", source);
        HDUtils.DrawFullScreen(cmd, _material, destination);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void Cleanup() => 
        CoreUtils.Destroy(_material);
}
