using UnityEngine;

/// <summary>
/// A flashlight cosmetic defined by its light cookie.
/// </summary>
[CreateAssetMenu(fileName = "PlayerFlashlight", menuName = "SYSALIN/Cosmetics/Player Flashlight")]
public class PlayerFlashlight : SelfReferencingScriptableObject
{
    /// <summary>
    /// The texture used as the light cookie.
    /// </summary>
    public Texture2D lightCookie;

    /// <summary>
    /// The flashlight the player carries.
    /// </summary>
    public GameObject prefab;
}
