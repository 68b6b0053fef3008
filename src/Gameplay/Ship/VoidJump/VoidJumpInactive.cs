/*
 * Idle state: entering removes the jump sentence's extra replacement, and pressing the braking
 * switch starts an approach. With a local session, a completed game picks the end-run approach and
 * otherwise the session-preserving one, and the session's SectorWarpEvent gets a PowerOverLoad
 * hazard graded by the power system's current overload. Without a session it always picks the
 * end-run approach.
 */
using System.Linq;
using Gameplay.Utilities;

namespace Gameplay.Ship.VoidJump
{
    public class VoidJumpInactive : VoidJumpState
    {
        public override void OnEnter(VoidJumpState previousState)
        {
            voidJumpSystem.jumpSentenceText.RemoveExtraReplacement("-c0c0c0c0-");
        }

        public override void OnExit(VoidJumpState nextState)
        {
            
        }

        public override void ResolveSignal(VoidJumpSignal signal)
        {
            switch (signal)
            {
                case VoidJumpSignal.BreakingSwitchPressed:
                    {
                        Session session = Session.LocalSession;

                        if (session != null)
                        {
                            if (session.IsGameCompleted)
                            {
                                voidJumpSystem.SetState(voidJumpSystem.voidJumpApproachingEndRun);
                            }
                            else
                            {
                                voidJumpSystem.SetState(voidJumpSystem.voidJumpApproachingPreservingSession);
                            }

                            EventLine eventLine = session.EventLine;

                            // Only the first event with ClassName SectorWarpEvent gets the
                            // condition; when none exists, no condition is added.
                            if (eventLine.Events.FirstOrDefault(e => e.ClassName == nameof(SectorWarpEvent)) is { } sectorEvent)
                            {
                                sectorEvent.AddCondition(
                                    new HazardCondition(HazardType.PowerOverLoad,
                                    voidJumpSystem.PowerCoordinationSystem.OverloadVal));
                            }
                        }
                        else
                        {
                            voidJumpSystem.SetState(voidJumpSystem.voidJumpApproachingEndRun);
                        }
                    }
                    break;
            }
        }
    }
}
