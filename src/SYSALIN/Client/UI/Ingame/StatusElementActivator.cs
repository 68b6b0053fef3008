/*
 * Shows or hides its own GameObject in response to static Player events for one HUD element
 * category. The per-player event is honoured only for the local player, while the for-all event
 * applies regardless of player; both compare against elementId. Subscriptions made in Start are
 * removed in OnDestroy.
 */
using SYSALIN.Game;
using SYSALIN.Game.Player;
using UnityEngine;

namespace SYSALIN.Client.UI.Ingame
{
    public class StatusElementActivator : MonoBehaviour
    {
        [SerializeField] public HUDElementCategory elementId;
        [SerializeField] public bool isDefaultOn;

        public void OnDestroy()
        { 
            SYSALIN.Game.Player.Player.PlayerHUDElementsActivationStatusChanged -= OnHUDElementActivationStatusChanged; 
            SYSALIN.Game.Player.Player.PlayerHUDElementsActivationStatusChangedForAll -= OnHUDElementActivationStatusChangedForAll; 
        }

        public void Start()
        {
            SYSALIN.Game.Player.Player.PlayerHUDElementsActivationStatusChanged += OnHUDElementActivationStatusChanged;
            SYSALIN.Game.Player.Player.PlayerHUDElementsActivationStatusChangedForAll += OnHUDElementActivationStatusChangedForAll;

            // Only a default-on element activates itself at start, and only when a local player
            // with a profile exists; otherwise it stays as placed until an event arrives.
            if (!isDefaultOn)
                return;
            var player = GameManager.Instance.LocalPlayer;
            if (player != null)
            {
                if(player.Profile == null)
                    return;
                OnHUDElementActivationStatusChanged(player, (int)elementId, true);
            }
        }

        public void OnHUDElementActivationStatusChanged(SYSALIN.Game.Player.Player player, int id, bool shouldShow)
        {
            if (id == (int)this.elementId && player == GameManager.Instance.LocalPlayer)
                this.gameObject.SetActive(shouldShow);
        }

        public void OnHUDElementActivationStatusChangedForAll(int element, bool status)
        {
            if (element == (int)this.elementId)
                this.gameObject.SetActive(status);
        }
    }
}
