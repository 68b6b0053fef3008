using UnityEngine;

/// <summary>
/// The icon collection of a keyboard and mouse.
/// </summary>
[CreateAssetMenu(menuName = "ScriptableObjects/Input/KeyboardMouseIconCollection")]
public class KeyboardMouseIconCollection : ControllerIconCollection
{
}
