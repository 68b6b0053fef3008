/*
 * Render texture helpers: copying a render texture into a temporary one, and converting an
 * equirectangular texture into a cubemap with a custom shader.
 */
using UnityEngine;
using UnityEngine.Rendering;

public static class MercatorUtils
{
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public static void Blit(RenderTexture texture)
  {
    texture.DiscardContents();
    // The temporary texture matches the source descriptor and is released right after the copy
    // into it.
    RenderTexture rt = RenderTexture.GetTemporary(texture.descriptor);
    Graphics.Blit(texture, rt);
    RenderTexture.ReleaseTemporary(rt);
  }

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public static void RenderToCubemap(Texture texture, ref Cubemap cubemap, bool usePatchFix)
  {
    var shader = Shader.Find("Custom/RenderToCubeMap");
    if (shader)
    {
      Material mat = new Material(shader);
      mat.SetTexture("_MainTex", texture);
      mat.SetFloat(Shader.PropertyToID("_usePatch"), usePatchFix ? 1 : 0);
      // Builds a cube render target with the cubemap's size and format, as the final CopyTexture
      // needs matching textures.
      var descriptor = new RenderTextureDescriptor(cubemap.width, cubemap.height, cubemap.graphicsFormat, 0) { dimension = TextureDimension.Cube };
      RenderTexture rt = RenderTexture.GetTemporary(descriptor);
      for (int face = 0; face < 6; face++)
      {
        // The last argument picks the destination slice, so each pass writes one cube face, 0 to
        // 5.
        Graphics.Blit(texture, rt, mat, 0, face);
      }
      Graphics.CopyTexture(rt, cubemap);
      RenderTexture.ReleaseTemporary(rt);
    }
    else
    {
      Debug.LogError("Can't find shader to render from Equirectangular texture to cubemap");
    }
  }
}
