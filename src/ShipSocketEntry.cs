/*
 * Serializable record for one ship socket: its id, module, build box and upgrade refs, plus JSON
 * extra data that falls back to GetExtraData when nothing is cached. GetModuleGUID returns the
 * default GUID when no module is set.
 */
using System;
using UnityEngine;
using ResourceAssets;
using Gameplay.Ship;
using Newtonsoft.Json.Linq;

[Serializable]
public partial class ShipSocketEntry
{
    public int SocketId;

    public GameObjectRef Module;

    public CarryableRef BuildBox;
    public ShipAssetRef[] Upgrades;

    // Social Server Saving
    [SerializeField] public string serializedExtraData;

    public JObject ExtraData
    {
        get
        {
            if (_extraData == null)
            {
                return GetExtraData();
            }
            return _extraData;
        }
        set => _extraData = value;
    }

    public GUIDUnion GetModuleGUID()
    {
        if (Module == null)
        {
            return default;
        }

        return Module.GetGUID();
    }

    public override string ToString()
    {
        // The null-conditional operator prints an empty name for a missing module or build box
        // instead of throwing.
        return $"ShipSocketEntry SocketId: {SocketId} | Module: {Module?.ScriptableObjectName} | BuildBox {BuildBox?.ScriptableObjectName}";
    }
}
