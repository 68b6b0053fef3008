using UnityEngine;

/// <summary>
/// Keeps the carry location in front of the player's view: the look source is the camera that
/// shows the player's view, and the location follows it at carryDistance, shifted by offset.
/// </summary>
public partial class CarryableLocationController
{
    [SerializeField] public float carryDistance = 1f;
    [SerializeField] public Vector3 offset;

    public Transform lookSource;

    public void UpdateLookLocation()
    {
        var view = Camera.main;
        if (view)
        {
            lookSource = view.transform;
        }
    }

    public void UpdatePlayerLookLocation()
    {
        if (!lookSource)
        {
            return;
        }

        var rotation = lookSource.rotation;
        transform.SetPositionAndRotation(lookSource.position + rotation * offset + lookSource.forward * carryDistance, rotation);
    }
}
