/*
 * Blits the camera image through the effect material, in edit mode too; without a material no blit
 * is issued.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CameraProbePostEffects : MonoBehaviour
{
    public Material effect;
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if (effect) Graphics.Blit(source, destination, effect);
    }
}
