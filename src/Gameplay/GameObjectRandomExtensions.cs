using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Seeded helpers for set dressing: where an object really stands, and a shuffled copy of a list
/// drawn from a given random source.
/// </summary>
public static class GameObjectRandomExtensions
{
    /// <summary>
    /// The object's position in the world.
    /// </summary>
    public static Vector3 RealUnityPosition(this GameObject gameObject)
    {
        return gameObject.transform.position;
    }

    /// <summary>
    /// A new list with the items in an order drawn from random (Fisher-Yates); the list itself is
    /// left as it is.
    /// </summary>
    public static List<T> ShuffleWithRandomFromGameObject<T>(this List<T> items, System.Random random)
    {
        var shuffled = new List<T>(items ?? new List<T>());
        for (int i = shuffled.Count - 1; i > 0; i--)
        {
            int j = random.Next(i + 1);
            (shuffled[i], shuffled[j]) = (shuffled[j], shuffled[i]);
        }

        return shuffled;
    }
}
