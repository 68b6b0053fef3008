/*
 * Objective that completes as soon as it runs; OnJetpackDash also completes it and ignores its
 * float argument.
 */
using System;

namespace SYSALIN.Game.Missions
{
    [Serializable]
    public class UseJetpackDash : MissionBehaviour
    {
        public override void Run()
        {
            Complete();
        }

        public void OnJetpackDash(float f)
        {
            Complete();
        }
    }
}
