/*
 * Owns graphics-wide state: the shared GraphicsServiceConfig, an HDRPResourceHandle, a list of
 * sub-services started and stopped with this service, and a static flag for reaching the title
 * screen. Initialize must run before the public API or Shutdown, because they read the handle and
 * list it creates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Debug = UnityEngine.Debug;
using UnityEngine.Rendering;
using SYSALIN;

public class GraphicsService : ServiceBase<GraphicsService>
{
    /// <summary>
    /// Static, so the flag is shared beyond any instance; Shutdown resets it to false.
    /// </summary>
    public static bool _titleScreenReached;

    public static bool TitleScreenReached
    {
        get
        {
            return _titleScreenReached;
        }
        set
        {
            _titleScreenReached = value;
        }
    }

    public GraphicsServiceConfig _config;

    public GraphicsServiceConfig Config
    {
        get
        {
            return _config;
        }
    }

    public HDRPResourceHandle _hdrpResourceHandle;
    public List<IGraphicsService> _graphicsServices;

    public override IEnumerator Initialize()
    {
        Debug.Log("Initializing GraphicsService");

        _config = GraphicsServiceConfig.Instance;
        _hdrpResourceHandle = new HDRPResourceHandle();

        _graphicsServices = new List<IGraphicsService>();

        foreach (IGraphicsService graphicsService in _graphicsServices)
        {
            graphicsService.Initialize();
        }

        // Completes in a single step; the coroutine form only satisfies the overridden signature.
        yield break;
    }
    public override void Tick(float dt)
    {
    }

    public override void Shutdown()
    {
        Debug.Log("Initializing GraphicsService");
        TitleScreenReached = false;

        foreach (IGraphicsService graphicsService in _graphicsServices)
        {
            graphicsService.Shutdown();
        }
        _hdrpResourceHandle.Shutdown();
    }

    #region Public API
    public VolumeProfile GetHDRPGlobalVolumeProfile()
    {
        return _hdrpResourceHandle.HDGlobalVolumeProfile;
    }

    public void SetTitleScreenReached()
    {
        TitleScreenReached = true;
    }

    /// <summary>
    /// Returns the first registered service that is a T, or default(T), which is null for reference
    /// types, when none is.
    /// </summary>
    public T GetService<T>() where T : IGraphicsService
    {
        foreach (var service in _graphicsServices)
        {
            // Check if the service is of the requested type
            if (service is T requestedService)
            {
                return requestedService;
            }
        }
        return default(T);
    }
    #endregion
}
