/*
 * Mission behaviour that finishes once the chosen terminal's screen is open. Only the fabricator
 * is handled, and any other choice is just logged. Run registers a one-shot callback on the
 * terminal's observable. OnTerminalUsed finishes if the screen is open and otherwise registers the
 * callback again. End removes any pending listener from the terminal's Bus. GetMarkerTargets
 * points players at the terminal until its screen opens.
 */
using Gameplay.Terminals;
using SYSALIN.Game.SpaceObjects;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Game.Missions
{
    [Serializable]
    public class UseTerminal : MissionBehaviour
    {
        [Serializable]
        public enum TerminalChoice : byte
        {
            Fabricator,
        }

        [SerializeField]
        public TerminalChoice targetTerminal;
        /// <summary>
        /// Read only by GetMarkerTargets. If it is null, the marker target yielded there is null as
        /// well.
        /// </summary>
        public TerminalScreen matchingTerminal;

        public override void Run()
        {
            switch (targetTerminal)
            {
                case TerminalChoice.Fabricator:
                    TriggerTask.CallOnceOnObs(TerminalScreen.GetObs(GameHashIDs.FABRICATOR), OnTerminalUsed);
                    break;
                default:
                    WebLog.Print($"unhandled terminal {targetTerminal}");
                    break;
            }
        }

        /// <summary>
        /// The isUsed argument is not consulted. Only IsOpenScreen decides, and the one-shot
        /// callback is re-armed until the screen is found open.
        /// </summary>
        public void OnTerminalUsed(bool isUsed)
        {
            switch (targetTerminal)
            {
                case TerminalChoice.Fabricator:
                    TerminalScreen fabTsc = TerminalScreen.Get(GameHashIDs.FABRICATOR);
                    if (fabTsc.IsOpenScreen)
                        Finish();
                    else
                        TriggerTask.CallOnceOnObs(TerminalScreen.GetObs(GameHashIDs.FABRICATOR), OnTerminalUsed);
                    break;
                default:
                    WebLog.Print($"unhandled terminal {targetTerminal}");
                    break;
            }
        }

        public override void End(MissionResult result)
        {
            switch (targetTerminal)
            {
                case TerminalChoice.Fabricator:
                    // RemoveListenerIfExists lets End run whether or not the one-shot callback is
                    // still pending.
                    TerminalScreen.Get(GameHashIDs.FABRICATOR).Bus.RemoveListenerIfExists(OnTerminalUsed);
                    break;
                default:
                    WebLog.Print($"unhandled terminal {targetTerminal}");
                    break;
            }
        }

        public override IEnumerable<Transform> GetMarkerTargets()
        {
            // Yields no marker once the screen is open. Otherwise it yields exactly one item: the
            // "TerminalPoi" child, or null when the terminal, its parent or that child is missing.
            if (matchingTerminal?.IsOpenScreen == true) yield break;

            Transform targetTerminalParent = matchingTerminal?.Parent?.transform;
            Transform targetTerminalPoi = targetTerminalParent?.Find("TerminalPoi")?.transform;
            yield return targetTerminalPoi;
        }
    }
}
