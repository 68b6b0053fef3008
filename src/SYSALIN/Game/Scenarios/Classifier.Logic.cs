using System;
using System.Collections.Generic;
using System.Linq;
using SYSALIN.Game.Scenarios.Actions;
using UnityEngine;

namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// The classifier's logic by the moment it runs: on enter (its actions) and on the completion
    /// of a movement.
    /// </summary>
    public partial class Classifier
    {
        [SerializeReference]
        public AbstractScenarioClassifierAction[] MovementCompleteActions;

        /// <summary>
        /// The logic run when the classifier triggers: its actions.
        /// </summary>
        public IEnumerable<IClassifierLogic> ONEnter => ActionsToCheck;

        /// <summary>
        /// The logic run when a movement it started completes.
        /// </summary>
        public IEnumerable<IClassifierLogic> ONMovementComplete =>
            (MovementCompleteActions ?? Array.Empty<AbstractScenarioClassifierAction>()).Where(a => a != null);
    }
}
