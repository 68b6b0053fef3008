/*
 * Becomes true when any enabled source shows a player present: a living local player, a populated
 * local orbit, or a populated player ship. Its local activation and deactivation states tie it to
 * the simulation space state and the in-tube state. Activate can only set the value true. The
 * value goes false through Validate, or when the local player gives up control while dead on the
 * server.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

// ReSharper disable InconsistentNaming

namespace SYSALIN.Game.Scenarios.Conditions
{
    /// <summary>
    /// Evaluates to true if there is any type of player in the scene, as defined by either:
    ///     1) Local Player
    ///     2) Any player in the sector where you are
    ///     3) Any player aboard the player ship while you are in it
    /// </summary>
    [Serializable]
    public class NullCondition : AbstractScenarioClassifierCondition
    {
        [SerializeField]
        public bool UseLocalPlayer;
        [SerializeField]
        public bool UsePlayerOrbit;
        [SerializeField]
        public bool UsePlayerShip;
        [Space]
        [SerializeField]
        public bool triggerStaysTrue;

        public override Type LocalActivationGameState
        {
            get
            {
                // With this override, TryLocalActivate activates only in this state or when given
                // no state.
                return typeof(SpaceState.SimulationSpaceState);
            }
        }

        public override Type LocalDeactivationGameState
        {
            get
            {
                return typeof(CloneTubeState.IsInTubeState);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Activate()
        {
            if (UseLocalPlayer)
            {
                var player = SYSALIN.Game.Player.Player.Local;
                
                if (player != null && player.IsAlive)
                    SetValue(true, BuildContext(this));

                // Removed first so repeated activation keeps a single handler; Deactivate removes it.
                SYSALIN.Game.Player.Player.LocalPlayerRelinquishedControlledCharacter -= OnControlLost;
                SYSALIN.Game.Player.Player.LocalPlayerRelinquishedControlledCharacter += OnControlLost;
            }

            // Read even when UsePlayerOrbit is off, so OrbitPhysicsManager.Instance must exist
            // whenever Activate runs.
            var orbit = Space.OrbitPhysicsManager.Instance.LocalPlayerOrbit;

            if (UsePlayerOrbit)
            {
                // Unity's bool conversion skips a missing orbit. The orbit goes into the context.
                if (orbit && orbit.Population > 0)
                    SetValue(true, BuildContext(this, null, orbit));
            }

            if (UsePlayerShip)
            {
                // There is no null check, so UsePlayerShip needs a ship instance.
                var playerControlledShip = Space.PlayerControlledShip.Instance;
                
                if (playerControlledShip.Population > 0)
                    SetValue(true, BuildContext(this, null, playerControlledShip));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Validate()
        {
            Deactivate(true);
            // Unlike a plain IsTrue reset, this raises OnConditionChanged with false.
            SetValue(false, BuildContext(this));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Deactivate(bool gracefulShutdown)
        {
            SYSALIN.Game.Player.Player.LocalPlayerRelinquishedControlledCharacter -= OnControlLost;
            base.Deactivate(gracefulShutdown);
        }

        private bool OnControlLost(SYSALIN.Game.Player.Player p)
        {
            // A player who gave up control without being dead on the server leaves the value
            // unchanged.
            if (p.LocalAvatar.DeathState.IsDeadServer())
            {
                if (!triggerStaysTrue)
                    SetValue(false, BuildContext(this));
            }
            else
                Debug.Log($"Not dead yet");

            // Returns true in every case.
            return true;
        }
    }
}
