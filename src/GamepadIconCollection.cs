using UnityEngine;

/// <summary>
/// The icon collection of a gamepad.
/// </summary>
[CreateAssetMenu(menuName = "ScriptableObjects/Input/GamepadIconCollection")]
public class GamepadIconCollection : ControllerIconCollection
{
}
