using System.Collections.Generic;
using UnityEngine.Rendering;
using UnityEngine.Rendering.HighDefinition;

/// <summary>
/// The render pipeline's settings as the game edits them: read, changed and written back; kept
/// per pipeline (one set while no pipeline runs).
/// </summary>
public static class RenderPipelineSettingsExtensions
{
    public static readonly Dictionary<RenderPipeline, RenderPipelineSettings> _settings = new Dictionary<RenderPipeline, RenderPipelineSettings>();
    public static RenderPipelineSettings _noPipelineSettings = new RenderPipelineSettings();

    public static RenderPipelineSettings GetRenderPipelineSettings(this RenderPipeline pipeline)
    {
        if (pipeline == null)
            return _noPipelineSettings;
        if (!_settings.TryGetValue(pipeline, out var settings))
        {
            settings = new RenderPipelineSettings();
            _settings[pipeline] = settings;
        }
        return settings;
    }

    public static void UpdateSettings(this RenderPipeline pipeline, RenderPipelineSettings settings)
    {
        if (pipeline == null)
            _noPipelineSettings = settings;
        else
            _settings[pipeline] = settings;
    }
}
