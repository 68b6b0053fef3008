using System.Collections;
using System.Collections.Generic;
using Gameplay.Utilities;
using UnityEngine;

/// <summary>
/// The game's tuning values, and the stat collections that take them.
/// </summary>
public partial class Tweaks
{
    public static Tweaks Instance { get; } = new Tweaks();

    /// <summary>
    /// The stat collections linked so far.
    /// </summary>
    public readonly List<StatTagCollection> LinkedCollections = new List<StatTagCollection>();

    /// <summary>
    /// Waits, a frame at a time, until <paramref name="holderObject"/> has a stat collection,
    /// then links it once.
    /// </summary>
    public IEnumerator LinkStatCollection(GameObject holderObject)
    {
        while (holderObject != null)
        {
            var holder = holderObject.GetComponent<IStatCollectionHolder>();
            if (holder != null && holder.Stats != null)
            {
                if (LinkedCollections.Contains(holder.Stats) == false)
                {
                    LinkedCollections.Add(holder.Stats);
                }
                yield break;
            }
            yield return null;
        }
    }
}
