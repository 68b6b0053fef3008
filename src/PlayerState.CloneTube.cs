using System;
using UnityEngine;

namespace SYSALIN.Client.Player.Interactions
{
    /// <summary>
    /// PlayerState of one player as the clone tubes use it: the tube holding the player, how
    /// healed the clone is, the healings done, the player's credits, and switching the player's
    /// character on when it comes out.
    /// </summary>
    public partial class PlayerState
    {
        /// <summary>
        /// The player the state belongs to.
        /// </summary>
        public SYSALIN.Game.Player.Player Player;

        /// <summary>
        /// Whether the player has joined the running game.
        /// </summary>
        public bool HasJoinedGame;

        /// <summary>
        /// The clone tube module the player belongs to; empty when none.
        /// </summary>
        public Guid CloneTubeModuleId = Guid.Empty;

        /// <summary>
        /// How far the clone is healed, from 0 to 100.
        /// </summary>
        public float Integrity;

        public int HealingsCompleted;

        public readonly Wallet ServerWallet = new Wallet();

        /// <summary>
        /// The credits the server keeps for the player.
        /// </summary>
        public class Wallet
        {
            public int Credits;

            /// <summary>
            /// Credits not yet claimed by the player.
            /// </summary>
            public int Unclaimed;
        }

        public void AwardHealedIntegrity(float amount)
        {
            Integrity = Mathf.Clamp(Integrity + amount, 0f, 100f);
        }

        public void AwardHealingsCompleted()
        {
            HealingsCompleted++;
        }

        /// <summary>
        /// Switches on the components of the player's character.
        /// </summary>
        public void EnableComponentsLocal()
        {
            if (Player == null) return;
            foreach (var behaviour in Player.GetComponentsInChildren<Behaviour>(true))
            {
                behaviour.enabled = true;
            }
        }

        /// <summary>
        /// Shows the player's character: its renderers are switched on.
        /// </summary>
        public void SpawnPlayerVisual()
        {
            if (Player == null) return;
            foreach (var renderer in Player.GetComponentsInChildren<Renderer>(true))
            {
                renderer.enabled = true;
            }
        }
    }
}
