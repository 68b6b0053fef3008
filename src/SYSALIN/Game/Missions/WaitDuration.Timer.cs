using Photon.Pun;
using UnityEngine;

namespace SYSALIN.Game.Missions
{
    public partial class WaitDuration
    {
        private float _fTimer;
        private bool _ticked;

        /// <summary>
        /// Seconds left on the timer as of the last Tick (before the first, as of now).
        /// </summary>
        public float fTimer => _ticked ? _fTimer : SecondsLeft();

        /// <summary>
        /// Moves the countdown to the network time now.
        /// </summary>
        public void Tick()
        {
            _fTimer = SecondsLeft();
            _ticked = true;
        }

        private float SecondsLeft() => Mathf.Max(0f, CompleteTime - (float)PhotonNetwork.Time);
    }
}
