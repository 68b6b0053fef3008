using UnityEngine;

/// <summary>
/// Small placement helpers for objects shown in front of the camera.
/// </summary>
public static class UnityUtil
{
    /// <summary>
    /// The offset at <paramref name="distance"/> along the camera's forward direction turned by
    /// <paramref name="yawDegrees"/> about the up axis; along the world's forward without a main
    /// camera.
    /// </summary>
    public static Vector3 LerpYawToCamera(float yawDegrees, float distance)
    {
        Camera camera = Camera.main;
        float cameraYaw = camera != null ? camera.transform.eulerAngles.y : 0f;
        return Quaternion.Euler(0f, cameraYaw + yawDegrees, 0f) * Vector3.forward * distance;
    }
}
