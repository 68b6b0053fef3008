/*
 * A full-screen HDRP custom post-process that runs the camera image through the "VFX_FreezingHUD"
 * shader graph after HDRP's post-processing. The material is created in Setup from the shader
 * found by name, fed the intensity and source texture in Render, drawn into the destination, and
 * destroyed in Cleanup. IsActive is false while the material is null or intensity is 0.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering.HighDefinition;
using UnityEngine.Rendering;

[Serializable, VolumeComponentMenu("Post-processing/Custom/VFX_Freezing_HUD_PPV")]
public sealed class VFX_Freezing_HUD_PPV : CustomPostProcessVolumeComponent, IPostProcessComponent
{
    [Tooltip("Controls the intensity of the effect.")]
    public ClampedFloatParameter intensity = new ClampedFloatParameter(0f, 0f, 1f);

    public Material m_Material;
    public const string kShaderName = "Shader Graphs/VFX_FreezingHUD";

    public bool IsActive() => m_Material != null && intensity.value > 0f;
    public override CustomPostProcessInjectionPoint injectionPoint => CustomPostProcessInjectionPoint.AfterPostProcess;
    public override void Setup()
    {
        // If the shader is missing from the build, Shader.Find returns null, the material is never
        // created, and an error is logged instead.
        if (Shader.Find(kShaderName) != null)
            m_Material = new Material(Shader.Find(kShaderName));
        else
            Debug.LogError($"Unable to find shader '{kShaderName}'. Post Process Volume VFX_FreezingHUD_PPV is unable to load.");
    }
    public override void Render(CommandBuffer cmd, HDCamera camera, RTHandle source, RTHandle destination)
    {
        // A null material here means Setup failed, so Render returns without drawing.
        if (m_Material == null)
            return;

        m_Material.SetFloat("_Intensity", intensity.value);
        m_Material.SetTexture("_InputTexture", source);
        HDUtils.DrawFullScreen(cmd, m_Material, destination);
    }
    public override void Cleanup() => CoreUtils.Destroy(m_Material);
}
