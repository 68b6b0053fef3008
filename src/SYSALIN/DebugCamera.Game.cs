using System.Collections.Generic;
using ResourceAssets;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN
{
    public partial class DebugCamera
    {
        /// <summary>
        /// The game as the free camera reaches it.
        /// </summary>
        public static readonly FreeCameraGame Game = new FreeCameraGame();

        /// <summary>
        /// The game as the free camera reaches it: the local player.
        /// </summary>
        public class FreeCameraGame
        {
            public FreeCameraPlayer Player { get; } = new FreeCameraPlayer();
        }

        /// <summary>
        /// The heights between which the torch moves: up while the ship is nearly still, down
        /// while it goes.
        /// </summary>
        public struct TorchLocations
        {
            public Vector3 up;
            public Vector3 down;
        }

        /// <summary>
        /// The local player as the free camera drives it: whether it moves, its ship's engine
        /// speed, its torch and its loadout.
        /// </summary>
        public class FreeCameraPlayer
        {
            public readonly FreeCameraLoadout Loadout = new FreeCameraLoadout();
            public Transform SpeedBasedTorchLocation;
            public TorchLocations TorchSpeed01Locations;
            public TorchModel TorchModel;

            public bool IsMoving { get; private set; } = true;

            /// <summary>
            /// The speed of the player's ship.
            /// </summary>
            public float CurrentEngineSpeed
            {
                get
                {
                    PlayerControlledShip ship = PlayerControlledShip.Instance;
                    Rigidbody body = ship != null ? ship.GetComponent<Rigidbody>() : null;
                    return body != null ? body.velocity.magnitude : 0f;
                }
            }

            /// <summary>
            /// Takes the player's input away; freezeBody also holds its body where it is.
            /// </summary>
            public void StopMoving(bool freezeBody)
            {
                IsMoving = false;
                ClientPlayer.InputEnabled = false;
                if (freezeBody && ReferenceRegistry.WorldManager != null && ReferenceRegistry.WorldManager.LocalPlayer.Character != null
                    && ReferenceRegistry.WorldManager.LocalPlayer.Character.TryGetComponent(out Rigidbody body))
                {
                    body.isKinematic = true;
                }
            }

            public void StartMoving()
            {
                IsMoving = true;
                ClientPlayer.InputEnabled = true;
            }
        }

        /// <summary>
        /// The assets of the player's loadout, listed as a container; the listed entries are
        /// those whose name holds the search text.
        /// </summary>
        public class FreeCameraLoadout : IResourceAssetContainer
        {
            public readonly List<GUIDUnion> Items = new List<GUIDUnion>();
            private readonly List<GUIDUnion> entries = new List<GUIDUnion>();

            public FreeCameraLoadout AsContainer() => this;

            public void UpdateEntries(string searchFilter)
            {
                entries.Clear();
                foreach (GUIDUnion guid in Items)
                {
                    IResourceAsset asset = ResourceAssetContainerBase.FindAsset(guid);
                    string assetName = asset?.Asset != null ? asset.Asset.name : string.Empty;
                    if (string.IsNullOrEmpty(searchFilter) || assetName.ToLower().Contains(searchFilter.ToLower()))
                    {
                        entries.Add(guid);
                    }
                }
            }

            public bool HasAssetWithGuid(GUIDUnion guid) => entries.Contains(guid);

            public IResourceAsset GetAsset(GUIDUnion guid) => HasAssetWithGuid(guid) ? ResourceAssetContainerBase.FindAsset(guid) : null;

            public ResourceAssetContainerEntry GetAssetFromGuid(GUIDUnion guid) => GetAsset(guid) as ResourceAssetContainerEntry;

            public GUIDUnion GetGUIDAtIndex(int index) => index >= 0 && index < entries.Count ? entries[index] : default;
        }
    }
}
