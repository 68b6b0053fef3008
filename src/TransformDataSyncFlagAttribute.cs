using UnityEngine;

/// <summary>
/// Marks a byte field as a set of TransformSyncData bits, so the inspector shows one toggle per
/// synced axis; 0 means sync all.
/// </summary>
public class TransformDataSyncFlagAttribute : PropertyAttribute
{
}
