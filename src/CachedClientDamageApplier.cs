using UnityEngine;

/// <summary>
/// Applies damage on the client to a character; Counter is how many times it has.
/// </summary>
public class CachedClientDamageApplier : MonoBehaviour
{
    public int Counter;

    public void Apply()
    {
        Counter++;
    }
}
