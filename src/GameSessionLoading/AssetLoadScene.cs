/*
 * One shared instance, reached through GetComponent, keeps two listener lists. Each Notify method
 * hands the scene's AsyncOperation to every listener in its list, in the order the listeners were
 * added.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tells its listeners when the game session's scene has finished loading or unloading.
/// </summary>
public class AssetLoadScene
{
    private static readonly AssetLoadScene s_instance = new AssetLoadScene();

    private readonly List<Action<AsyncOperation>> onSceneLoad = new List<Action<AsyncOperation>>();
    private readonly List<Action<AsyncOperation>> onSceneUnload = new List<Action<AsyncOperation>>();

    public static AssetLoadScene GetComponent() => s_instance;

    /// <summary>
    /// There is no duplicate check, so a listener added twice is called twice per notification and
    /// needs two removals.
    /// </summary>
    public void AddOnSceneLoadListener(Action<AsyncOperation> listener) => onSceneLoad.Add(listener);

    public void RemoveOnSceneLoadListener(Action<AsyncOperation> listener) => onSceneLoad.Remove(listener);

    public void AddOnSceneUnloadListener(Action<AsyncOperation> listener) => onSceneUnload.Add(listener);

    public void RemoveOnSceneUnloadListener(Action<AsyncOperation> listener) => onSceneUnload.Remove(listener);

    public void NotifySceneLoaded(AsyncOperation operation)
    {
        // Calls a snapshot, so listeners may remove themselves while being notified.
        foreach (Action<AsyncOperation> listener in onSceneLoad.ToArray())
        {
            listener(operation);
        }
    }

    public void NotifySceneUnloaded(AsyncOperation operation)
    {
        foreach (Action<AsyncOperation> listener in onSceneUnload.ToArray())
        {
            listener(operation);
        }
    }
}
