using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;

namespace Client
{
    /// <summary>
    /// The running game on this client: whether it plays online, whether it is a developer build,
    /// and the names of the characters it knows.
    /// </summary>
    public partial class Game : MonoBehaviour
    {
        /// <summary>
        /// The names characters are shown under, by their GUID.
        /// </summary>
        public class CharacterNames
        {
            private readonly Dictionary<GUIDUnion, string> names = new Dictionary<GUIDUnion, string>();

            public void SetCharacterName(GUIDUnion guid, string characterName)
            {
                names[guid] = characterName;
            }

            /// <summary>
            /// The character's name, or its GUID when it has none.
            /// </summary>
            public string GetCharacterName(GUIDUnion guid)
            {
                return names.TryGetValue(guid, out var characterName) ? characterName : guid.ToString();
            }
        }

        public static Game Instance { get; private set; }

        public static readonly CharacterNames Character = new CharacterNames();

        [SerializeField]
        public bool clientIsDev;

        public bool ClientIsDev => clientIsDev;

        /// <summary>
        /// Playing with a server: connected and not in Photon's offline mode.
        /// </summary>
        public bool IsOnlineMode => PhotonNetwork.IsConnected && !PhotonNetwork.OfflineMode;

        public void Awake()
        {
            Instance = this;
        }

        public void OnDestroy()
        {
            if (Instance == this)
                Instance = null;
        }
    }
}
