/*
 * A full-screen HDRP custom post-process that draws the camera image through the
 * "VFX_ClassAbility_HUD" shader graph material after HDRP's own post-processing. Setup builds the
 * material from the shader found by name. Render passes it the intensity and source image and
 * draws into the destination. Cleanup destroys the material. The effect counts as active only when
 * the material exists and intensity is above 0.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering.HighDefinition;
using UnityEngine.Rendering;

[Serializable, VolumeComponentMenu("Post-processing/Custom/VFX_ClassAbility_HUD_PPV")]
public sealed class VFX_ClassAbility_HUD_PPV : CustomPostProcessVolumeComponent, IPostProcessComponent
{
    [Tooltip("Controls the intensity of the effect.")]
    public ClampedFloatParameter intensity = new ClampedFloatParameter(0f, 0f, 1f);

    public Material m_Material;
    public const string kShaderName = "Shader Graphs/VFX_ClassAbility_HUD";

    public bool IsActive() => m_Material != null && intensity.value > 0f;
    public override CustomPostProcessInjectionPoint injectionPoint => CustomPostProcessInjectionPoint.AfterPostProcess;
    public override void Setup()
    {
        // Shader.Find succeeds in a build only if the shader is included in it. Otherwise the
        // material stays null.
        if (Shader.Find(kShaderName) != null)
            m_Material = new Material(Shader.Find(kShaderName));
        else
            Debug.LogError($"Unable to find shader '{kShaderName}'. Post Process Volume VFX_ClassAbility_HUD_PPV is unable to load.");
    }
    public override void Render(CommandBuffer cmd, HDCamera camera, RTHandle source, RTHandle destination)
    {
        // If Setup did not find the shader, Render returns here without drawing instead of
        // throwing on a null material.
        if (m_Material == null)
            return;

        m_Material.SetFloat("_Intensity", intensity.value);
        m_Material.SetTexture("_InputTexture", source);
        HDUtils.DrawFullScreen(cmd, m_Material, destination);
    }
    public override void Cleanup() => CoreUtils.Destroy(m_Material);
}
