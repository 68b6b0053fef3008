/*
 * Completes once the player has had ship-control free look on for duration seconds. Run listens
 * for free-look changes from PlayerLocationAnalyzer and also runs CheckCompletionState on respawn
 * requests and disconnects. Each time free look is enabled, a deadline is set in real time since
 * startup.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Game.Missions;
using SYSALIN.Game.Player;
using SYSALIN.Game.Location;
using SYSALIN.Ship.Modules;
using Code.Utilities.Attributes;
using UnityEngine;

namespace SYSALIN.Game.Missions
{
    [Serializable]
    public class UseFreeLook : MissionBehaviour
    {
        public override float UpdateInterval
        {
            get { return 0.1f; }
        }

        public readonly Dictionary<Game.Player.Player, bool> _playerUsedFreeLook = new Dictionary<Game.Player.Player, bool>();
        
        [SerializeField] public float duration;

        public bool _isFreeLookEnabled = false;
        public float _completeTime;
        
        public override void Run()
        {
            PlayerLocationAnalyzer.Instance.ShipControlFreeLookChangedEvent += OnShipControlFreeLookChanged;
            LocalPlayer.Instance.OnRequestRespawnEvent += CheckCompletionState;
            LocalPlayer.Instance.OnDisconnectedEvent += CheckCompletionState;
        }

        public void OnShipControlFreeLookChanged(bool isFreeLookEnabled)
        {
            _isFreeLookEnabled = isFreeLookEnabled;
            if (isFreeLookEnabled)
            {
                // Example: enabling at 100 s with duration 5 sets the deadline to 105 s. Turning
                // free look off clears the flag but keeps the deadline, and re-enabling sets a new
                // one.
                _completeTime = Time.realtimeSinceStartup + duration;
            }
        }

        public override void CheckCompletionState()
        {
            //  Do We require a certain amount of time?
            if (_isFreeLookEnabled && (Time.realtimeSinceStartup >= _completeTime || duration == 0f))
            {
                Complete();
            }
        }
    }
}
