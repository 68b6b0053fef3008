using System;
using UnityEngine;

/// <summary>
/// An object that can be ghosted (taken out of play and shown as a ghost); its destruction is
/// told to everyone through OnGhostableDestroyed.
/// </summary>
public class GhostObject : MonoBehaviour
{
    public static event Action OnGhostableDestroyed;

    public void OnDestroy()
    {
        OnGhostableDestroyed?.Invoke();
    }
}
