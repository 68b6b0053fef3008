/*
 * Implementers enumerate the classifier actions held by their children.
 */
using System.Collections.Generic;

namespace SYSALIN.Game.Scenarios.Actions
{
    public interface IClassifierActionPropagator
    {
        IEnumerable<AbstractScenarioClassifierAction> GetAllActionsInChildren();
    }
}
