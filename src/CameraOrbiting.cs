using UnityEngine;

/// <summary>
/// Orbits this transform around its parent at a fixed distance and pitch, always facing the parent.
/// </summary>
public class CameraOrbiting : MonoBehaviour
{
    public float DegreeSpinPerSecond = 30f;
    public float StartYaw = 25f;
    public float pitchDegrees = 30;
    public float distance = 25;

    public Vector3 _cachedVector;
    public float _currentYawAngle;
    public Transform _lookAtTarget;

    public void Awake()
    {
        _lookAtTarget = transform.parent;
        _cachedVector = Vector3.zero;

        _currentYawAngle = StartYaw;
    }

    public void Update()
    {
        // Wraps the yaw into the range 0 to 360; for example 350 plus 15 gives 5.
        _currentYawAngle = Mathf.Repeat(_currentYawAngle + DegreeSpinPerSecond * Time.deltaTime, 360);
        _cachedVector = GetCameraPosition();
        transform.position = _cachedVector;
        transform.rotation = Quaternion.LookRotation(_lookAtTarget.position - transform.position, Vector3.up);
    }

    public Vector3 GetCameraPosition()
    {
        // The pitch goes on the X axis of Euler, negated so that a positive pitch raises the camera
        // above the target and it looks down.
        return _lookAtTarget.position + (Quaternion.Euler(-pitchDegrees, _currentYawAngle, 0) * Vector3.forward * distance);
    }
}
