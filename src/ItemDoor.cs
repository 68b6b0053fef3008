using UnityEngine;

/// <summary>
/// A door part of an item.
/// </summary>
public class ItemDoor : MonoBehaviour
{
}
