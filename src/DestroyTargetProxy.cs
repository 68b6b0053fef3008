/*
 * Destroys preset targets on request. DestroySingle does nothing for an index at or past the
 * array's end, and SafeDestroy skips targets already gone.
 */
using Photon.Pun;
using UnityEngine;
using UnityEngine.Events;

public class DestroyTargetProxy : MonoBehaviour
{
    [SerializeField]
    public GameObject[] targets;

    public void DestroySingle(int index)
    {
        if (targets.Length > index)
        {
            targets[index].SafeDestroy();
        }
    }

    public void DestroyAll()
    {
        foreach (var target in targets)
        {
            target.SafeDestroy();
        }
    }
}
