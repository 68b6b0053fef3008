using FMODUnity;
using Gameplay.Ship.VoidJump;
using Photon.Pun;
using SYSALIN.Client;
using UnityEngine;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// What the local player's EVA reads: the ship of this client and how far the player is from
    /// it, the oxygen supply, health, the network ping, the HUD reference, sounds, and the ship's
    /// void-jump state.
    /// </summary>
    public partial class LocalPlayer
    {
        public LocalPlayerHudReference _hudReference;
        public EventReference _loopOxygenAlarmSfx;

        public VoidJumpState voidJumpState;
        public VoidJumpState previousVoidJumpState;

        /// <summary>
        /// The ship of this client.
        /// </summary>
        public PlayerShip clientShip => GameplayManager.gameplayManager != null ? GameplayManager.gameplayManager.currentShip : null;

        /// <summary>
        /// The ship the player flies: the game's player ship, else the local player ship.
        /// </summary>
        public SYSALIN.Space.PlayerControlledShip ActiveShip => ClientGame.Current != null && ClientGame.Current.PlayerShip != null ? ClientGame.Current.PlayerShip : SYSALIN.Space.PlayerControlledShip.LocalPlayerShip;

        public bool OnShip => IsOnPlayerShip();

        public bool IsOnShip => IsOnPlayerShip();

        /// <summary>
        /// How far the player is from its ship; 0 without a ship.
        /// </summary>
        public float DistanceFromPlayerShip => clientShip != null ? Vector3.Distance(transform.position, clientShip.transform.position) : 0f;

        public bool IsHost => PhotonNetwork.IsMasterClient;

        /// <summary>
        /// The round trip to the room's server, in seconds.
        /// </summary>
        public float masterRoomPing => PhotonNetwork.GetPing() / 1000f;

        public float? PingInSeconds => masterRoomPing;

        /// <summary>
        /// The full oxygen supply and what is left of it.
        /// </summary>
        public float DefaultUOfTotalOxygen => OxygenDeposit != null ? OxygenDeposit.MaxValue : 0f;

        public float CurrentUOfTotalOxygen => OxygenDeposit != null ? OxygenDeposit.Value : 0f;

        public float CurrentHp => characterHealth != null ? characterHealth.currentHealth : MyHealth;

        /// <summary>
        /// Takes the amount off the player's health, down to none.
        /// </summary>
        public void PlayerTakeDamage(float amount)
        {
            if (characterHealth != null)
            {
                characterHealth.currentHealth = Mathf.Max(0f, characterHealth.currentHealth - amount);
            }
            MyHealth = (int)Mathf.Max(0f, MyHealth - amount);
        }

        public void PlaySFXOneShot(SFX sfx, Vector3 position)
        {
            if (sfx != null && !sfx.IsNull)
            {
                sfx.PlayOneShot(position);
            }
        }

        public VoidJumpState GetVoidJumpState()
        {
            return voidJumpState;
        }

        /// <summary>
        /// Moves the ship's void-jump state on; the one before is kept.
        /// </summary>
        public void SetVoidJumpState(VoidJumpState state)
        {
            previousVoidJumpState = voidJumpState;
            voidJumpState = state;
        }

        /// <summary>
        /// True when the last change of the void-jump state went to this state.
        /// </summary>
        public bool StateHasTransitionedTo(VoidJumpState state)
        {
            return voidJumpState == state && previousVoidJumpState != state;
        }
    }
}
