using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.HighDefinition;

/// <summary>
/// The scene's extra rendering effects on the post-processing volume (PostFx), which the graphics
/// settings switch on and off.
/// </summary>
public class VolumetricExtras : MonoBehaviour
{
    public static VolumetricExtras cache;

    [SerializeField] public Volume PostFx;

    /// <summary>
    /// The camera's temporal anti-aliasing and upscaling pass.
    /// </summary>
    [SerializeField] public TemporalUpscaler TAA;

    public void Awake()
    {
        cache = this;
    }

    public void OnDestroy()
    {
        if (cache == this)
        {
            cache = null;
        }
    }

    /// <summary>
    /// Switches the volume's ambient occlusion on or off.
    /// </summary>
    public void SetSsao(bool enabled)
    {
        if (PostFx != null && PostFx.profile != null && PostFx.profile.TryGet(out ScreenSpaceAmbientOcclusion ssao))
        {
            ssao.active = enabled;
        }
    }
}
