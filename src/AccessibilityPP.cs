/*
 * Runs one full-screen material pass after HDRP's own post-processing. Setup makes the material
 * from the shader named by SHADER_NAME, if Shader.Find locates it. Render binds the source image
 * as the global _InputTexture and draws the material over the destination. Cleanup destroys the
 * material. Until Setup has made a material, IsActive is false and Render returns at once.
 */
using System.Runtime.CompilerServices;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.HighDefinition;

public class AccessibilityPP : CustomPostProcessVolumeComponent, IPostProcessComponent {
	public const string SHADER_NAME = "Hidden/AccessibilityPP";

	public Material _material;

	public override CustomPostProcessInjectionPoint injectionPoint => CustomPostProcessInjectionPoint.AfterPostProcess;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public bool IsActive() => _material != null;

	public override bool visibleInSceneView => true;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void Setup() {
		// When the shader can't be found, no material is made and the pass stays inactive.
		if (Shader.Find(SHADER_NAME) != null) _material = new Material(Shader.Find(SHADER_NAME));
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void Cleanup() => CoreUtils.Destroy(_material);

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void Render(CommandBuffer cmd, HDCamera camera, RTHandle source, RTHandle destination) {
		// Verify material exists
		if (_material == null)
			return;

		// Apply post-processing
		cmd.SetGlobalTexture("_InputTexture", source);
		HDUtils.DrawFullScreen(cmd, _material, destination);
	}
}
