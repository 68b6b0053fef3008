/*
 * Abstract base for graphics sub-services that gives each derived type T a static Instance slot
 * and the Initialize, Shutdown and Tick lifecycle that GraphicsService drives.
 */
using System.Collections;
using System.Collections.Generic;

public abstract class GraphicsServiceBase<T> : IGraphicsService where T : IGraphicsService
{
    public static T _instance;

    public static T Instance
    {
        get
        {
            return _instance;
        }
    }

    public abstract IEnumerator Initialize();

    public abstract void Shutdown();

    public abstract void Tick(float dt);
}
