using UnityEngine;

/// <summary>
/// The player's character controller: holds the character it created and the camera that looks
/// through it.
/// </summary>
public class UltimateCharacterController : MonoBehaviour
{
    private static Transform mainCameraTransform;

    /// <summary>The character object this controller created.</summary>
    public GameObject createdCharacter;

    /// <summary>The main camera's transform (the one set, else Camera.main's).</summary>
    public static Transform MainCameraTransform
    {
        get
        {
            if (mainCameraTransform == null && Camera.main != null)
            {
                mainCameraTransform = Camera.main.transform;
            }
            return mainCameraTransform;
        }
        set => mainCameraTransform = value;
    }
}
