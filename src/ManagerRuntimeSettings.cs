using UnityEngine.Rendering;
using UnityEngine.Rendering.HighDefinition;

/// <summary>
/// Reads the rendering settings the game runs with from the scene's volumes.
/// </summary>
public class ManagerRuntimeSettings
{
    public static readonly ManagerRuntimeSettings cache = new ManagerRuntimeSettings();

    /// <summary>
    /// Whether the volume has ambient occlusion switched on.
    /// </summary>
    public bool IsSsaoEnabled(Volume postFx)
    {
        return postFx != null && postFx.profile != null
            && postFx.profile.TryGet(out ScreenSpaceAmbientOcclusion ssao) && ssao.active;
    }
}
