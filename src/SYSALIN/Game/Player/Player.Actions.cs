using System.Collections.Generic;
using Gameplay.SpacePlatforms;
using RSG;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// What the player may do now and waiting until it may; the local player, the players it
    /// is connected with, the ship it is on, its body, its movement controller and its cameras.
    /// </summary>
    public partial class Player
    {
        /// <summary>
        /// The kinds of action the player is barred from now (stunned, in a cutscene...).
        /// </summary>
        public CanPerformFlag BlockedActions;

        public readonly List<KeyValuePair<CanPerformFlag, Promise>> _waitingToAct = new List<KeyValuePair<CanPerformFlag, Promise>>();

        public CameraDirector _cameraDirector;

        /// <summary>
        /// The player of this client.
        /// </summary>
        public static Player Local => LocalPlayer.Instance;

        /// <summary>
        /// The players this one plays with.
        /// </summary>
        public SpaceObjectsAll Connection => SpaceObjectsAll.Singleton;

        /// <summary>
        /// The id of the ship (moving platform) the player is on; -1 when on none.
        /// </summary>
        public int CurrentShipId
        {
            get
            {
                var ship = GetComponentInParent<MovingSpacePlatform>();
                return ship != null ? ship.GetPersistantID() : -1;
            }
        }

        public GameObject Body => UCCGameObject;

        /// <summary>
        /// The spacecraft the player is aboard, or null.
        /// </summary>
        public SpaceCraft CurrentShip => GetComponentInParent<SpaceCraft>();

        public PlayerMovementController PlayerController => PlayerMovementController;

        public CameraDirector CameraDirector => _cameraDirector ??= new CameraDirector();

        public BlackoutNotifier _blackoutNotifier;

        public BlackoutNotifier BlackoutNotifier => _blackoutNotifier ??= new BlackoutNotifier();

        /// <summary>
        /// True when the player is alive and none of the kinds of action is barred; a physical
        /// action also needs the player to be free to move.
        /// </summary>
        public bool CanAct(CanPerformFlag actions)
        {
            if (IsDead || (BlockedActions & actions) != 0)
            {
                return false;
            }
            return (actions & CanPerformFlag.Physical) == 0 || ImmobilizationCount == 0;
        }

        /// <summary>
        /// Resolves at once when the player can act so, else when it next can.
        /// </summary>
        public IPromise OnCanAct(CanPerformFlag actions)
        {
            if (CanAct(actions))
            {
                return Promise.Resolved();
            }
            var promise = new Promise();
            _waitingToAct.Add(new KeyValuePair<CanPerformFlag, Promise>(actions, promise));
            return promise;
        }

        /// <summary>
        /// Sets what the player is barred from and lets through whoever waits for what is now
        /// allowed.
        /// </summary>
        public void SetBlockedActions(CanPerformFlag blocked)
        {
            BlockedActions = blocked;
            ReleaseWaitingActions();
        }

        public void ReleaseWaitingActions()
        {
            for (int i = _waitingToAct.Count - 1; i >= 0; i--)
            {
                var waiting = _waitingToAct[i];
                if (CanAct(waiting.Key))
                {
                    _waitingToAct.RemoveAt(i);
                    waiting.Value.Resolve();
                }
            }
        }
    }
}
