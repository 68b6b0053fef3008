using System;
using System.Collections.Generic;
using System.Linq;
using SYSALIN.Client.UI;
using SYSALIN.Space;
using Code.Gameplay;
using Code.Utilities.Attributes;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
    /// <summary>
    /// Passes each configured command to the in-game debugger console, in list order.
    /// </summary>
    [Serializable]
    public class RunConsoleCommands : AbstractScenarioClassifierAction
    {
        [SerializeField]
        public List<ConsoleCommand> commands;

        public override void Invoke(Classifier.ClassifierContext context)
        {
            // A missing list is treated as nothing to run; an empty list also runs nothing.
            if (commands == null)
            {
                return;
            }
            foreach (var command in commands)
            {
                Debug.Log("RunConsoleCommand: " + command);
                Debugger.Instance.ParseCommand(command.ToString());
            }
        }

        [Serializable]
        public class ConsoleCommand
        {
            public string Command;
            public List<string> Parameters;

            /// <summary>
            /// Builds the console line as the command, a space, then the parameters joined by
            /// spaces. For example, "spawn" with ["a","b"] gives "spawn a b".
            /// </summary>
            public override string ToString()
            {
                return Command + " " + string.Join(" ", Parameters);
            }
        }
    }
}
