/*
 * CameraSettingsCache is a value type holding a has-settings flag plus field of view and near and
 * far clip planes, with CopyFrom and CopyTo taking a Camera. CinemachineBrainUpdater is a
 * component with a static Instance, a CinemachineBrain, a Camera, one such cache and an
 * OnCameraSettingsChanged callback, alongside Awake, LateUpdate and CheckCameraSettingsChange.
 */
using System;
using System.Runtime.CompilerServices;
using Cinemachine;
using UnityEngine;
using UnityEngine.Events;

public struct CameraSettingsCache
{
    public bool _hasSettings;
    public float fieldOfView;
    public float nearClipPlane;
    public float farClipPlane;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void CopyFrom(Camera camera)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void CopyTo(Camera camera)
    {
    }
}

public class CinemachineBrainUpdater : MonoBehaviour
{
    public static CinemachineBrainUpdater Instance;
    public CinemachineBrain Brain;
    public Camera _camera;
    public CameraSettingsCache _cameraSettingsCache;
    public Action OnCameraSettingsChanged;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Awake()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void LateUpdate()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void CheckCameraSettingsChange()
    {
    }
}
