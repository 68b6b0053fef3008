/*
 * Turns the forward acceleration from PlayerShipMovementEffects into camera shake. Awake registers
 * the shake detail with the ship camera manager once and subscribes to AccelerationsUpdated. On
 * every update the shake's influence, strength, speed and rotation are set.
 */
using UnityEngine;
using Cinemachine.PostFX;

public class PlayerShipMovementCameraShake : MonoBehaviour
{
    public const string SHAKE_ID = "PlayerShipThrust";

    [SerializeField]
    public PlayerShipMovementEffects movementEffects;

    public CameraShakeDetail _cameraShakeDetail;

    public void Awake()
	{
        // Returns before subscribing, so without effects no shake updates ever happen.
        if (!movementEffects)
        {
            Debug.LogError("Ship Movement Effects is not valid!");
            return;
        }

        if (ShipCameraManager.TryGetInstance(out ShipCameraManager cameraManager))
        {
            cameraManager.CreateShake(_cameraShakeDetail);
        }
        else
        {
            Debug.LogError("No camera manager instance available!");
        }

        // Subscribes even when no camera manager was found; each update looks the manager up
        // again.
        movementEffects.AccelerationsUpdated += OnAccelerationsUpdated;
    }

    public void OnAccelerationsUpdated()
	{
        if (ShipCameraManager.TryGetInstance(out ShipCameraManager cameraManager) && movementEffects.Accelerations != null)
        {
            cameraManager.SetShakeInfluence(_cameraShakeDetail, true);
            // Strength is half the larger of the previous and current forward values: previous 4
            // and current 6 give 3.
            cameraManager.SetShakeStrength(_cameraShakeDetail, Mathf.Max(movementEffects.Accelerations[0].previous, movementEffects.Accelerations[0].current) * 0.5f);
            // Speed is 1 + 0.005 × current forward value; 100 gives 1.5.
            cameraManager.SetShakeSpeed(_cameraShakeDetail, 1 + 50 * 0.0001f * movementEffects.Accelerations[0].current);
            cameraManager.SetShakeRotation(_cameraShakeDetail, true);
        }
    }

}
