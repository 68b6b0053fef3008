using System.Collections.Generic;
using Photon.Pun;
using SYSALIN.Utils;
using UnityEngine;

namespace SYSALIN.Network
{
    /// <summary>
    /// The child node of a clone star object that a photon view attaches to: it is named
    /// ClassName + "_" + the component's type.
    /// </summary>
    public static class AbstractCloneStarObjectNode
    {
        public const string ClassName = nameof(AbstractCloneStarObjectNode);
    }

    /// <summary>
    /// The keys of the instantiation data the object factory hands to a new object.
    /// </summary>
    public enum InstantiationPriority : byte
    {
        PhotonViewId,
        Level,
        Shared,
    }

    /// <summary>
    /// A networked object placed by the factory, by the clone star object that holds its view.
    /// </summary>
    public class InstantiationNode : MonoBehaviour
    {
        public AbstractCloneStarObject cloneStarObject;

        public ICloneStarObject PhotonViewRef => cloneStarObject != null ? cloneStarObject : GetComponentInParent<AbstractCloneStarObject>();
    }

    /// <summary>
    /// The player's progression data as stored in the cloud: the level being played.
    /// </summary>
    public static class PlayfabJsonData
    {
        public static readonly LevelProgress SerializableLevel = new LevelProgress();

        /// <summary>
        /// Which level the player is on.
        /// </summary>
        public class LevelProgress
        {
            public int CurrentLevelIndex;
        }
    }

    /// <summary>
    /// A level of the progression: the seed it is generated from.
    /// </summary>
    public class Level
    {
        public long GenerationSeed;
    }

    /// <summary>
    /// The levels of the progression by index; an index with none gives null.
    /// </summary>
    public static class LevelsProgressionManager
    {
        public static readonly List<Level> Levels = new List<Level>();

        public static Level GetLevel(int index)
        {
            return index >= 0 && index < Levels.Count ? Levels[index] : null;
        }
    }

    /// <summary>
    /// The player's numeric data by key, as read from the cloud; a key never set reads 0.
    /// </summary>
    public static class PlayFabInfo
    {
        private static readonly Dictionary<string, PlayerDataValue> Data = new Dictionary<string, PlayerDataValue>();

        public static PlayerDataValue GetPlayerData(string key)
        {
            if (!Data.TryGetValue(key, out var value))
                Data[key] = value = new PlayerDataValue();
            return value;
        }

        /// <summary>
        /// One value of the player's data.
        /// </summary>
        public class PlayerDataValue
        {
            public double Value;
        }
    }

    /// <summary>
    /// The keys of the game's player data.
    /// </summary>
    public static class GameObjects
    {
        public static class GameKeys
        {
            public const string level_key = "level";
        }
    }

    /// <summary>
    /// The application's log.
    /// </summary>
    public static class AppLog
    {
        public static void LogError(string message)
        {
            Debug.LogError(message);
        }
    }

    /// <summary>
    /// Runs an instantiation callback by hand with the data the factory adds.
    /// </summary>
    public static class PhotonInstantiateExtensions
    {
        /// <summary>
        /// Keeps the extra data on the object (as its instantiation extras) and runs its callback
        /// again for its own view.
        /// </summary>
        public static void OnPhotonInstantiate(this IPunInstantiateMagicCallback callback, object[] instantiationData, Dictionary<byte, object> extraData)
        {
            if (callback == null)
                return;

            var component = callback as Component;
            if (component != null && extraData != null)
            {
                var holder = component.GetComponent<InstantiationExtraData>() ?? component.gameObject.AddComponent<InstantiationExtraData>();
                holder.Data = extraData;
            }

            PhotonView view = component != null ? component.GetComponent<PhotonView>() : null;
            callback.OnPhotonInstantiate(new PhotonMessageInfo(PhotonNetwork.LocalPlayer, PhotonNetwork.ServerTimestamp, view));
        }
    }

    /// <summary>
    /// The extra instantiation data the factory gave an object, by key.
    /// </summary>
    public class InstantiationExtraData : MonoBehaviour
    {
        public Dictionary<byte, object> Data = new Dictionary<byte, object>();
    }
}
