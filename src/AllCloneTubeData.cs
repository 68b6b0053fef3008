using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The clone tubes of the scene, found again each time the list is read (tubes come and go with ships).
/// </summary>
public class AllCloneTubeData
{
    private static AllCloneTubeData _instance;

    private readonly List<CloneTube> _cloneTubes = new List<CloneTube>();

    public static AllCloneTubeData Instance => _instance ??= new AllCloneTubeData();

    /// <summary>
    /// The clone tubes live in the scene now.
    /// </summary>
    public List<CloneTube> CloneTubes
    {
        get
        {
            _cloneTubes.Clear();
            _cloneTubes.AddRange(Object.FindObjectsOfType<CloneTube>());
            return _cloneTubes;
        }
    }
}
