using System.Collections.Generic;
using SYSALIN.Client;
using SYSALIN.Game;
using SYSALIN.Game.Scenarios;
using SYSALIN.Utils;
using Photon.Realtime;
using UnityEngine;

namespace SYSALIN.Game {
    /// <summary>
    /// Keeps per-player scenario state in player custom properties under ClassName and tells active
    /// scenarios when it changes.
    /// </summary>
    public partial class CGScenarioState : AbstractCloneStarObject, ICGScenarioState, IInRoomCallbacks {
        /// <summary>
        /// Property names set aside for other uses.
        /// </summary>
        public static readonly string[] ReservedProperties = { "TempSkyboxIndex" };

        public override void OnEnable() {
            base.OnEnable();
            // Registers for Photon room callbacks so player property changes reach
            // OnPlayerPropertiesUpdate; it is removed before the base disable to mirror this
            // order.
            PhotonEventRouter.AddCallbackTarget(this);
        }

        public override void OnDisable() {
            PhotonEventRouter.RemoveCallbackTarget(this);
            base.OnDisable();
        }
        
        /// <summary>
        /// Gets the state of the given player in this scenario.
        /// </summary>
        /// <param name="player">The index of the player.</param>
        /// <param name="id">The ID of the state property.</param>
        /// <returns>The string value of the property for that player.</returns>
        public string GetPlayerProperty(int player, string id) {
            // Never allow direct access to custom properties.
            if(IsCustomProperty(id)) {return null;}
            
            var hashtable = GetCustomProperties(ClassName, CGPlayerManager.GetUser(player));
            if(hashtable.TryGetValue(id, out var value)) {
                // The cast throws if a non-string value was stored under this id.
                return (string)value;
            }

            return null;
        }

        /// <summary>
        /// Gets the state of the local player in this scenario.
        /// </summary>
        /// <param name="id">The ID of the state property.</param>
        /// <returns>The string value of the property for the local player.</returns>
        public string GetProperty(string id) {
            // Never allow direct access to custom properties.
            if(IsCustomProperty(id)) {return null;}
            
            var hashtable = GetCustomProperties(ClassName);
            if(hashtable.TryGetValue(id, out var value)) {
                return (string)value;
            }

            return null;
        }

        public void OnMasterClientSwitched(Photon.Realtime.Player newMasterClient) {}

        public void OnPlayerEnteredRoom(Photon.Realtime.Player newPlayer) {}

        public void OnPlayerLeftRoom(Photon.Realtime.Player otherPlayer) {}

        public void OnPlayerPropertiesUpdate(Photon.Realtime.Player targetPlayer, ExitGames.Client.Photon.Hashtable changedProps) {
            // A result of 0 means the Photon player is not mapped to a game player, and the update
            // is ignored.
            int player = CGPlayerManager.GetPlayer(targetPlayer);
            if (player == 0) {
                return;
            }

            foreach (ClientScenario scenario in GetActiveScenarios(player)) {
                scenario.PlayerScenarioPropertiesChanged();
            }
        }

        public void OnRoomPropertiesUpdate(ExitGames.Client.Photon.Hashtable propertiesThatChanged) {}

        /// <summary>
        /// Sets the value of the given state property for the local player.
        /// </summary>
        /// <param name="id">The ID of the state property.</param>
        /// <param name="value">The new string value of the state for that player.</param>
        public void SetProperty(string id, string value) {
            // Never allow direct access to custom properties.
            if(IsCustomProperty(id)) {return;}
            
            // Set the value for the given player in the user's (scenario state) custom properties.
            var hashtable = GetCustomProperties(ClassName);
            hashtable[id] = value;
            // The whole table for this class is written back, so every key in it is resent along
            // with the changed one.
            SetCustomProperties(ClassName, hashtable);
            
            // Check if any scenarios are listening to this value.
            IEnumerable<ClientScenario> scenarios = GetActiveScenarios();
            foreach (ClientScenario scenario in scenarios) {
                // If so, let them know it has changed for the local player.
                scenario.ScenarioPropertyChanged();
            }
        }
        
        /// <summary>
        /// Unsets the value of the given state property for the local player.
        /// </summary>
        /// <param name="id">The ID of the state property.</param>
        public void UnsetProperty(string id) {
            // Never allow direct access to custom properties.
            if(IsCustomProperty(id)) {return;}
            
            var hashtable = GetCustomProperties(ClassName);
            // Unlike SetProperty, scenarios are not told about an unset property here.
            hashtable.Remove(id);
            SetCustomProperties(ClassName, hashtable);
        }
    }
}
