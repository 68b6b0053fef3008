using System;
using System.Collections.Generic;
using Client.Player.Interactions;

/// <summary>
/// A resource kept on a ship shelf: the resource, with one context entry per kind of shelf, and
/// the kind of shelf it sits on.
/// </summary>
[Serializable]
public class CarryableResourcePayload : CarryablePayload
{
    /// <summary>
    /// The kinds of shelf a resource can sit on; the value indexes the resource's Interactables.
    /// </summary>
    public enum ResourceShelfType
    {
        Shelf = 0,
        Core = 1
    }

    /// <summary>
    /// A resource as a shelf shows it: one context entry per kind of shelf.
    /// </summary>
    [Serializable]
    public class ResourceInfo
    {
        public List<ContextInfo> Interactables = new List<ContextInfo>();
    }

    public ResourceInfo Resource = new ResourceInfo();

    public ResourceShelfType ShelfType;
}
