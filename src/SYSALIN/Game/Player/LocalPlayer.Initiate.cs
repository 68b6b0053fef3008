using RSG;
using SYSALIN.Client;
using SYSALIN.UI;
using UnityEngine;
using Inventory = Opsive.UltimateCharacterController.Inventory.Inventory;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// LocalPlayer's start in a game: the loading screen it waits behind, the promise resolved once
    /// it has started, and the components of its character that the game states read.
    /// </summary>
    public partial class LocalPlayer
    {
        readonly Promise _initiate = new Promise();

        /// <summary>
        /// Resolved once the local player has started.
        /// </summary>
        public IPromise Initiate => _initiate;

        public Inventory Inventory => GetComponent<Inventory>();

        public Animator Animator => GetComponentInChildren<Animator>();

        public PlayerStatsComponent Stats => GetComponent<PlayerStatsComponent>();

        /// <summary>
        /// In game, the player asks for the gameplay input maps; a menu's request over it takes
        /// them away until it is removed.
        /// </summary>
        public override void Start()
        {
            base.Start();
            SYSALIN.Input.InputActionMapRequests.AddOrChangeRequest(this, SYSALIN.Input.InputStateRequestType.GAMEPLAY);
            if (_initiate.CurState == PromiseState.Pending)
            {
                _initiate.Resolve();
                ClientState.RaiseLocalPlayerAdded();
            }
        }

        /// <summary>
        /// Shows the loading screen until the player has started.
        /// </summary>
        public void SetLoadingScreen()
        {
            var loadingUI = OverwatchLoadingUI.Instance;
            if (loadingUI != null && _initiate.CurState == PromiseState.Pending)
            {
                loadingUI.Show();
            }
        }
    }
}
