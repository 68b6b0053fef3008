using Photon.Pun;

namespace SYSALIN.Game.Missions
{
    public partial class WaitDuration
    {
        /// <summary>
        /// The timer's reading in whole network seconds: counting Up it is the time left, down to
        /// zero; counting Down it is the clock itself, which reaches CompleteTime when the wait is
        /// over.
        /// </summary>
        public float GetValue()
        {
            int now = (int)PhotonNetwork.Time;
            return countDirection == SliderDirection.Up ? UnityEngine.Mathf.Max(0, CompleteTime - now) : now;
        }

        /// <summary>
        /// Undoes the completion this timer set once its mission has ended, so the state holds no
        /// completion of a mission that is over.
        /// </summary>
        public void CancelCompetionState(MissionResult result)
        {
            if (mission != null)
                mission.Ended -= CancelCompetionState;

            if (RPCState.HasFlag(setsCompletionState))
                RPCState = RPCState & ~setsCompletionState;
        }
    }
}
