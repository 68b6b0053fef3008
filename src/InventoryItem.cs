using UnityEngine;

/// <summary>
/// Marks an object as an item that can be held in an inventory.
/// </summary>
public class InventoryItem : MonoBehaviour
{
}
