using System;
using ResourceAssets;

/// <summary>
/// What a ship loadout keeps in one socket: the asset the payload was made from, put back into
/// its socket when the ship is loaded.
/// </summary>
[Serializable]
public abstract class CarryablePayload
{
    /// <summary>
    /// The asset the payload was made from.
    /// </summary>
    public ResourceAssetRef SourceObject;

    [NonSerialized]
    public bool ClientDataInitialized;

    /// <summary>
    /// Readies the payload's client-side data before it goes into a socket; once only.
    /// </summary>
    public virtual void InitClientData()
    {
        ClientDataInitialized = true;
    }
}
