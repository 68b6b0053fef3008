/*
 * A Unity component that holds asset-loading state. loadAssetsPromise is an RSG promise,
 * forceLoadedAssets and newLoadingAssets map GUIDUnion ids to Unity objects, and
 * queueSpawningEnabled and assetLoadCount sit alongside them. Its methods cover Unity lifecycle
 * callbacks and game-loop state changes, releasing and unloading assets, and starting loads from a
 * list of ResourceAssetRef. Others start UI loading and receive a finished load with its
 * AsyncOperation, id, path and object.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using RSG;
using UnityEngine;
using ResourceAssets;
using UnityEngine.SceneManagement;

public class AssetLoadingManager : MonoBehaviour
{
    public Promise loadAssetsPromise;
    public Dictionary<GUIDUnion, UnityEngine.Object> forceLoadedAssets;
    public Dictionary<GUIDUnion, UnityEngine.Object> newLoadingAssets;
    public bool queueSpawningEnabled;
    public int assetLoadCount;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Awake()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnEnable()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnDisable()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnStateChange(SYSALIN.GameLoopStateMachine.IState oldstate, SYSALIN.GameLoopStateMachine.IState newstate)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update()
    {
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ReleaseAssets()
    {
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UnloadAssets()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void StartLoadingAssets(List<ResourceAssetRef> assets)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void StartLoadingUI()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void CompletedAssetLoad(AsyncOperation op, GUIDUnion id, string path, UnityEngine.Object obj)
    {
        
    }
}
