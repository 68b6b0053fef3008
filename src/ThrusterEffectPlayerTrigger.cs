/*
 * Tracks whether a collider tagged "Player" is inside this trigger, setting isLocalPlayerInside on
 * enter and clearing it on exit.
 */
using System;
using UnityEngine;
using System.Runtime.CompilerServices;

public partial class ThrusterEffectPlayerTrigger : MonoBehaviour
{
    public const string PLAYER_TAG = "Player";
    [NonSerialized] public bool isLocalPlayerInside = false;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag(PLAYER_TAG))
        {
            isLocalPlayerInside = true;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnTriggerExit(Collider other)
    {
        // Any Player-tagged collider leaving clears the flag, even if another Player-tagged
        // collider is still inside.
        if (other.CompareTag(PLAYER_TAG))
        {
            isLocalPlayerInside = false;
        }
    }
}
