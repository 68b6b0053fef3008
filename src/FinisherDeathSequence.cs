using System.Collections;
using UnityEngine;

/// <summary>
/// A finishing sequence played before a ship's death sequence goes on: it lasts Duration seconds.
/// </summary>
public class FinisherDeathSequence : MonoBehaviour
{
    public float Duration;

    public IEnumerator StartFinisherDeathSequence()
    {
        yield return new WaitForSeconds(Duration);
    }
}
