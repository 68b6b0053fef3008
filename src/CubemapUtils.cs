/*
 * Static cubemap helpers; as written, each method has an empty body and returns without reading
 * its arguments or changing any cubemap.
 */
using UnityEngine;

public static class CubemapUtils
{
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void Blit(Cubemap src, Cubemap dst)
    {

    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void Blur(Cubemap src, Material cubemapBlurMaterial)
    {

    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void RenderSceneToCubemap(Vector3 position, float nearClipPlane, float farClipPlane, LayerMask cullingMask, Cubemap destinationCubemap)
    {
    }
}
