using UnityEngine;

/// <summary>
/// The buttons that weapons and terminals read directly: the input code sets their state, and
/// the readers ask whether they are held.
/// </summary>
public class InputManager : MonoBehaviour
{
    public static bool ScopeActiveButton;
    public static bool BarrelCenterTemporaryRotationLimit;

    public static bool IsScopeActiveButtonPressed() => ScopeActiveButton;

    public static bool IsBarrelCenterTemporaryRotationLimitDown() => BarrelCenterTemporaryRotationLimit;

    public static void SetScopeActiveButton(bool pressed)
    {
        ScopeActiveButton = pressed;
    }

    public static void SetBarrelCenterTemporaryRotationLimit(bool pressed)
    {
        BarrelCenterTemporaryRotationLimit = pressed;
    }
}
