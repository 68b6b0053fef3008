// Stand-in for the PlayFab SDK (PlayFab): the in-memory account on this machine that answers every call.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using PlayFab.ClientModels;

namespace PlayFab
{
    /// <summary>
    /// The backend of the stand-in: the accounts made on this machine by custom id (each with its
    /// user data), the signed-in one, the objects stored on entities and the telemetry events written. Tests may read it and
    /// Reset it; nothing in src or the example does.
    /// </summary>
    public static partial class PlayFabLocalAccount
    {
        /// <summary>
        /// One local player account.
        /// </summary>
        public class Account
        {
            public string CustomId;
            public string PlayFabId;
            public string EntityId;
            public string SessionTicket;
            public string DisplayName;
            public string AvatarUrl;
            public DateTime Created;
            public DateTime? LastLogin;
            public readonly Dictionary<string, UserDataRecord> UserData = new Dictionary<string, UserDataRecord>();
            public uint DataVersion;
        }

        public const string TitlePlayerEntityType = "title_player_account";

        private static readonly object Gate = new object();
        private static readonly Dictionary<string, Account> AccountsByCustomId = new Dictionary<string, Account>();
        private static readonly Dictionary<string, Dictionary<string, object>> ObjectsByEntity = new Dictionary<string, Dictionary<string, object>>();
        private static readonly Dictionary<string, int> ProfileVersions = new Dictionary<string, int>();
        private static readonly List<WriteTelemetryEventRequest> WrittenEvents = new List<WriteTelemetryEventRequest>();

        /// <summary>
        /// The signed-in account, or null.
        /// </summary>
        public static Account Current { get; private set; }

        public static IReadOnlyList<WriteTelemetryEventRequest> TelemetryEvents
        {
            get
            {
                lock (Gate)
                {
                    return WrittenEvents.ToArray();
                }
            }
        }

        /// <summary>
        /// The objects stored on an entity by name, as the data calls stored them (empty if none).
        /// </summary>
        public static IReadOnlyDictionary<string, object> GetEntityObjects(string entityType, string entityId)
        {
            lock (Gate)
            {
                return ObjectsByEntity.TryGetValue(EntityStoreKey(entityType, entityId), out var objects)
                    ? new Dictionary<string, object>(objects)
                    : new Dictionary<string, object>();
            }
        }

        /// <summary>
        /// Forgets every account, object, event and unanswered callback.
        /// </summary>
        public static void Reset()
        {
            lock (Gate)
            {
                AccountsByCustomId.Clear();
                ObjectsByEntity.Clear();
                ProfileVersions.Clear();
                WrittenEvents.Clear();
                TitleData.Clear();
                Current = null;
            }
            PlayFabCallbackRunner.DropPending();
        }

        /// <summary>
        /// Finds or (when create is set) makes the account of a custom id and signs it in; null when
        /// there is none and none may be made.
        /// </summary>
        internal static Account SignIn(string customId, bool create, out bool newlyCreated)
        {
            lock (Gate)
            {
                newlyCreated = false;
                if (!AccountsByCustomId.TryGetValue(customId, out var account))
                {
                    if (!create)
                    {
                        return null;
                    }
                    account = new Account
                    {
                        CustomId = customId,
                        PlayFabId = DeriveId("player:" + customId),
                        EntityId = DeriveId("entity:" + customId),
                        Created = DateTime.UtcNow
                    };
                    account.SessionTicket = account.PlayFabId + "-" + DeriveId("session:" + customId);
                    AccountsByCustomId.Add(customId, account);
                    newlyCreated = true;
                }
                account.LastLogin = DateTime.UtcNow;
                Current = account;
                return account;
            }
        }

        internal static void SignOut()
        {
            lock (Gate)
            {
                Current = null;
            }
        }

        internal static Account FindByPlayFabId(string playFabId)
        {
            lock (Gate)
            {
                foreach (var account in AccountsByCustomId.Values)
                {
                    if (account.PlayFabId == playFabId)
                    {
                        return account;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// The records of the given keys (all when null) that the reader may see.
        /// </summary>
        internal static Dictionary<string, UserDataRecord> ReadUserData(Account account, List<string> keys, bool publicOnly, out uint dataVersion)
        {
            lock (Gate)
            {
                var found = new Dictionary<string, UserDataRecord>();
                foreach (var pair in account.UserData)
                {
                    if ((keys == null || keys.Count == 0 || keys.Contains(pair.Key)) &&
                        (!publicOnly || pair.Value.Permission == UserDataPermission.Public))
                    {
                        found.Add(pair.Key, new UserDataRecord { Value = pair.Value.Value, LastUpdated = pair.Value.LastUpdated, Permission = pair.Value.Permission });
                    }
                }
                dataVersion = account.DataVersion;
                return found;
            }
        }

        internal static uint WriteUserData(Account account, Dictionary<string, string> data, List<string> keysToRemove, UserDataPermission permission)
        {
            lock (Gate)
            {
                DateTime now = DateTime.UtcNow;
                if (data != null)
                {
                    foreach (var pair in data)
                    {
                        if (pair.Value == null)
                        {
                            account.UserData.Remove(pair.Key);
                        }
                        else
                        {
                            account.UserData[pair.Key] = new UserDataRecord { Value = pair.Value, LastUpdated = now, Permission = permission };
                        }
                    }
                }
                if (keysToRemove != null)
                {
                    foreach (string key in keysToRemove)
                    {
                        account.UserData.Remove(key);
                    }
                }
                return ++account.DataVersion;
            }
        }

        internal static void AddTelemetryEvent(WriteTelemetryEventRequest request)
        {
            lock (Gate)
            {
                WrittenEvents.Add(request);
            }
        }

        /// <summary>
        /// Stores or deletes one object; answers "Created", "Updated", "Deleted" or "None".
        /// </summary>
        internal static string SetEntityObject(string entityType, string entityId, string name, object value, bool delete)
        {
            lock (Gate)
            {
                string key = EntityStoreKey(entityType, entityId);
                if (!ObjectsByEntity.TryGetValue(key, out var objects))
                {
                    objects = new Dictionary<string, object>();
                    ObjectsByEntity.Add(key, objects);
                }
                if (delete)
                {
                    return objects.Remove(name) ? "Deleted" : "None";
                }
                string outcome = objects.ContainsKey(name) ? "Updated" : "Created";
                objects[name] = value;
                return outcome;
            }
        }

        /// <summary>
        /// Counts one more change of an entity's profile and answers the new version.
        /// </summary>
        internal static int BumpProfileVersion(string entityType, string entityId)
        {
            lock (Gate)
            {
                string key = EntityStoreKey(entityType, entityId);
                ProfileVersions.TryGetValue(key, out int version);
                ProfileVersions[key] = ++version;
                return version;
            }
        }

        private static string EntityStoreKey(string entityType, string entityId)
        {
            return (entityType ?? TitlePlayerEntityType) + "/" + entityId;
        }

        /// <summary>
        /// A fixed 16-hex-digit id for a seed, the same on every run.
        /// </summary>
        private static string DeriveId(string seed)
        {
            using (var sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(seed));
                var id = new StringBuilder(16);
                for (int i = 0; i < 8; i++)
                {
                    id.Append(hash[i].ToString("X2"));
                }
                return id.ToString();
            }
        }
    }
}
