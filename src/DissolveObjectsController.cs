using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The objects that dissolve away during a sequence; resetting shows each of them whole again.
/// </summary>
public class DissolveObjectsController
{
    public static DissolveObjectsController Instance { get; } = new DissolveObjectsController();

    public readonly List<GameObject> Objects = new List<GameObject>();

    public void ResetAllObjects()
    {
        Objects.RemoveAll(obj => obj == null);
        foreach (GameObject obj in Objects)
        {
            obj.SetActive(true);
        }
    }
}
