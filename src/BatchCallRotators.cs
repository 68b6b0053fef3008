/*
 * Starts or winds down a group of local and world rotators together, calling the same method on
 * every entry of both lists, local ones first.
 */
using System.Collections.Generic;
using UnityEngine;

public class BatchCallRotators : MonoBehaviour
{
    [SerializeField]
    public List<LocalRotateOverTimeUltimate> localRotatingObjects = new ();
    [SerializeField]
    public List<WorldRotateOverTimeUltimate> worldRotatingObjects = new ();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

    public void StartRotations()
    {
        // A null slot in either list throws NullReferenceException, so the entries after it are
        // not reached.
        foreach (var rotator in localRotatingObjects)
        {
            rotator.StartSpeedUp();
        }

        foreach (var rotator in worldRotatingObjects)
        {
            rotator.StartSpeedUp();
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

    public void WindDownRotations()
    {
        foreach (var rotator in localRotatingObjects)
        {
            rotator.WindDown();
        }

        foreach (var rotator in worldRotatingObjects)
        {
            rotator.WindDown();
        }
    }
}
