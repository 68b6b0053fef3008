using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The floating damage and score numbers on screen.
/// </summary>
public static class DamageNumberHandler
{
    public static readonly List<GameObject> damageNumbers = new List<GameObject>();

    public static readonly List<GameObject> scoreNumbers = new List<GameObject>();
}
