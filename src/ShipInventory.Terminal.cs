using System;
using System.Collections.Generic;

namespace SYSALIN.Game.Player
{
    public partial class ShipInventory
    {
        /// <summary>
        /// Makes an owned ship the current one; onFail when the player owns no ship by that id.
        /// </summary>
        public void SetCurrentShip(GUIDUnion ship, Action<GUIDUnion> onSuccess, Action onFail)
        {
            if (!Ships.Exists(s => s.Guid == ship))
            {
                onFail?.Invoke();
                return;
            }
            CurrentShip = ship;
            onSuccess?.Invoke(ship);
        }

        public void GetAllItems(Action<List<OwnedShip>> onSuccess, Action<string> onFail)
        {
            onSuccess?.Invoke(new List<OwnedShip>(Ships));
        }

        /// <summary>
        /// Hands the owned ship with that item id to onResult, or null when there is none.
        /// </summary>
        public void GetObject(string itemInstanceId, Action<OwnedShip> onResult, Action<string> onFail)
        {
            onResult?.Invoke(Ships.Find(s => s.ItemInstanceId == itemInstanceId));
        }

        public void UpdateObject(GUIDUnion guid, OwnedShip ship, Action onSuccess, Action<string> onFail)
        {
            int index = Ships.FindIndex(s => s.Guid == guid);
            if (index < 0)
            {
                onFail?.Invoke($"No ship {guid} to update");
                return;
            }
            Ships[index] = ship;
            onSuccess?.Invoke();
        }

        public void AddObject(AddShipRequest request, Action onSuccess, Action<string> onFail)
        {
            if (request == null)
            {
                onFail?.Invoke("No ship to add");
                return;
            }
            Ships.Add(new OwnedShip { Guid = request.ShipGuid, PlatformId = request.FromPlatform });
            onSuccess?.Invoke();
        }

        public partial class OwnedShip
        {
            public string name;

            /// <summary>
            /// The store the ship was got from.
            /// </summary>
            public PlatformFlags PlatformId;

            public GUIDUnion GUID => Guid;

            public string ItemInstanceId => Guid.ToString();
        }
    }
}
