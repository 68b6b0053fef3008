using UnityEngine;

/// <summary>
/// A container whose contents can be looted.
/// </summary>
public class LootableContainer : MonoBehaviour
{
}
