// Stand-in for the PlayFab SDK (PlayFab): the entity data API calls that src makes, answered by the local account.
using System;
using System.Collections.Generic;
using PlayFab.DataModels;

namespace PlayFab
{
    /// <summary>
    /// Entity objects, stored on the local account as the calls hand them over.
    /// </summary>
    public static class PlayFabDataAPI
    {
        /// <summary>
        /// ExpectedProfileVersion is never read, so a stale version gives no error here. The real
        /// service fails the call when the version does not match. extraHeaders is ignored as well.
        /// </summary>
        public static void SetObjects(SetObjectsRequest request, Action<SetObjectsResponse> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            const string endpoint = "/Object/SetObjects";
            if (!PlayFabCall.CheckLoggedIn(endpoint, errorCallback, customData))
            {
                return;
            }
            if (string.IsNullOrEmpty(request?.Entity?.Id) || request.Objects == null)
            {
                PlayFabCall.Fail(endpoint, PlayFabErrorCode.InvalidParams, "Entity and Objects are required.", errorCallback, customData);
                return;
            }
            foreach (var setObject in request.Objects)
            {
                if (string.IsNullOrEmpty(setObject?.ObjectName))
                {
                    PlayFabCall.Fail(endpoint, PlayFabErrorCode.InvalidParams, "Every object needs an ObjectName.", errorCallback, customData);
                    return;
                }
            }
            string entityType = request.Entity.Type ?? PlayFabLocalAccount.TitlePlayerEntityType;
            if (entityType == PlayFabLocalAccount.TitlePlayerEntityType && request.Entity.Id != PlayFabLocalAccount.Current.EntityId)
            {
                PlayFabCall.Fail(endpoint, PlayFabErrorCode.NotAuthorized, "A player may only set its own objects.", errorCallback, customData);
                return;
            }
            var results = new List<SetObjectInfo>();
            foreach (var setObject in request.Objects)
            {
                object value = setObject.DataObject ?? setObject.EscapedDataObject;
                bool delete = setObject.DeleteObject == true || value == null;
                results.Add(new SetObjectInfo
                {
                    ObjectName = setObject.ObjectName,
                    SetResult = PlayFabLocalAccount.SetEntityObject(entityType, request.Entity.Id, setObject.ObjectName, value, delete)
                });
            }
            PlayFabCall.Succeed(new SetObjectsResponse
            {
                ProfileVersion = PlayFabLocalAccount.BumpProfileVersion(entityType, request.Entity.Id),
                SetResults = results
            }, request, resultCallback, customData);
        }
    }
}
