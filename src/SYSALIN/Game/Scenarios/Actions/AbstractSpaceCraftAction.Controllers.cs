using System.Collections.Generic;
using SYSALIN.Game.SpaceObjects.Controllers;

namespace SYSALIN.Game.Scenarios.Actions
{
    public abstract partial class AbstractSpaceCraftAction
    {
        /// <summary>
        /// The ship movers of the crafts that TargetSelection picks; false when none of them has
        /// one.
        /// </summary>
        public bool TryGetControllers(Classifier.ClassifierContext context, out List<NpcShipMover> controllers)
        {
            controllers = new List<NpcShipMover>();
            foreach (var craft in TargetSelection.GetSelection(Owner, context))
            {
                var mover = craft != null ? craft.Driver : null;
                if (mover != null && !controllers.Contains(mover))
                {
                    controllers.Add(mover);
                }
            }

            return controllers.Count > 0;
        }
    }
}
