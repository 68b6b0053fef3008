/*
 * Serializable reference to a resource asset with optional JSON extra data. IsNull and AssetGuid
 * allow for a missing AssetRef, and AssetGuid then returns the default GUID. When no value is
 * cached, ExtraData falls back to GetExtraData.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ResourceAssets;
using System;
using UnityEngine;

[Serializable]
public partial class ShipAssetRef
{
    public ResourceAssetRef AssetRef;

    [JsonIgnore]
    public bool IsNull => AssetRef == null;

    [JsonIgnore]
    public GUIDUnion AssetGuid => AssetRef?.GetGUID() ?? default(GUIDUnion);

    public JObject ExtraData
    {
        get
        {
            if(_extraData == null)
            {
                return GetExtraData();
            }
            return _extraData;
        }
        set => _extraData = value;
    }

    // Social Server Saving
    [SerializeField] public string serializedExtraData;
}
