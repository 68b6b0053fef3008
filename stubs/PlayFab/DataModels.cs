// Stand-in for the PlayFab SDK (PlayFab.DataModels): the entity objects that the data API stores.
using System;
using System.Collections.Generic;
using PlayFab.SharedModels;

namespace PlayFab.DataModels
{
    /// <summary>
    /// An entity: its id and its type ("title_player_account", ...).
    /// </summary>
    [Serializable]
    public class EntityKey
    {
        public string Id;
        public string Type;
    }

    /// <summary>
    /// One named object to store on an entity: an object (kept as given) or its JSON text.
    /// </summary>
    public class SetObject
    {
        public string ObjectName;
        public object DataObject;
        public string EscapedDataObject;
        public bool? DeleteObject;
    }

    public class SetObjectsRequest : PlayFabRequestCommon
    {
        public EntityKey Entity;
        public List<SetObject> Objects;
        public int? ExpectedProfileVersion;
    }

    /// <summary>
    /// What became of one object: "Created", "Updated", "Deleted" or "None".
    /// </summary>
    public class SetObjectInfo
    {
        public string ObjectName;
        public string SetResult;
    }

    public class SetObjectsResponse : PlayFabResultCommon
    {
        public int ProfileVersion;
        public List<SetObjectInfo> SetResults;
    }
}
