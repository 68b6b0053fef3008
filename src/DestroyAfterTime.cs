using UnityEngine;

/// <summary>
/// Destroys its game object once the given time, in seconds, has passed after it starts.
/// </summary>
public class DestroyAfterTime : MonoBehaviour
{
    public float time;

    public void Start()
    {
        Destroy(gameObject, time);
    }
}
