using UnityEngine;

namespace UI.Ping
{
    /// <summary>
    /// Something a ping finder can hit and ping: it hands back the item the ping marks and where on
    /// that item the marker goes.
    /// </summary>
    public interface IPingableObject
    {
        /// <summary>
        /// Marks this object as pinged and returns its item, or null when it can't be pinged now.
        /// With <paramref name="startClearListeners"/> false the ping's clear conditions are not
        /// armed yet, as finders do that try several hits before picking one.
        /// </summary>
        PingableItem SetPing(bool startClearListeners = true);

        /// <summary>
        /// Where the marker goes, relative to the pinged item.
        /// </summary>
        Vector3 GetPingLocalPosition();
    }
}
