using System.Collections.Generic;
using Photon.Realtime;
using ResourceAssets;
using UnityEngine;

/// <summary>
/// An item a character can carry: the asset it was made from, who owns it, the actions on it,
/// and how it came to be where it is.
/// </summary>
public class CarryableItem : MonoBehaviour
{
    /// <summary>
    /// Where an item was dropped and how it was turned.
    /// </summary>
    public struct DropLocation
    {
        public Vector3 Position;
        public Quaternion Rotation;

        public DropLocation(Vector3 position, Quaternion rotation)
        {
            Position = position;
            Rotation = rotation;
        }
    }

    /// <summary>
    /// How a spawned item came to be: who owned it last, where it was dropped and which drop it
    /// was.
    /// </summary>
    public class ItemInitDataHistory
    {
        public Player lastOwningPlayer;
        public DropLocation dropLocation;
        public int dropInstanceId;
    }

    /// <summary>
    /// The asset the item was made from.
    /// </summary>
    public IResourceAsset ResourceAssetDefinition;

    /// <summary>
    /// The player who owns the item.
    /// </summary>
    public Player Owner;

    /// <summary>
    /// The item's place among the items spawned in this run.
    /// </summary>
    public int RuntimeSiblingIndex;

    public ItemInitDataHistory ItemInitData;

    /// <summary>
    /// The components on the item that act for it.
    /// </summary>
    public IEnumerable<MonoBehaviour> ItemActions => GetComponents<MonoBehaviour>();
}
