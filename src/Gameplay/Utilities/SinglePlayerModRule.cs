/*
 * Condition that holds while the local player's current player list has at most one entry. It
 * subscribes to player added and removed events, and each event re-checks through CheckIfActive.
 */
using SYSALIN.Game.Player;
using System.Runtime.CompilerServices;
using UI.ObjectMarker;
using UnityEngine;

namespace Gameplay.Utilities {
    [System.Serializable]
    public class SinglePlayerModRule : ModDynamicCondition {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnInitialize() {
            // Both handlers go through CheckIfActive, so OnEnabledChange fires only when the
            // player count crosses the limit.
            LocalPlayer.Instance.OnPlayerAdded += OnPlayerAdded;
            LocalPlayer.Instance.OnPlayerRemoved += OnPlayerRemoved;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnDestroy() {
            LocalPlayer.Instance.OnPlayerAdded -= OnPlayerAdded;
            LocalPlayer.Instance.OnPlayerRemoved -= OnPlayerRemoved;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPlayerRemoved(SYSALIN.Game.Player.Player obj) {
            CheckIfActive();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPlayerAdded(SYSALIN.Game.Player.Player obj) {
            CheckIfActive();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool ShouldApply() {
            // A count of 0 also applies. Example: going from 1 player to 2 switches the rule off.
            return LocalPlayer.Instance.CurrentPlayers.Count <= 1;
        }
    }
}
