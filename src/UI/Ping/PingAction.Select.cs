using UnityEngine;

namespace UI.Ping
{
    public partial class PingAction
    {
        /// <summary>
        /// Pings the first target one of the finders finds, with this action's ping definition
        /// (its index among the target's definitions, or the target's first definition when the
        /// target does not list it). Does nothing with no ping component or no target.
        /// </summary>
        public void Select()
        {
            if (PingComponent.Instance == null || TargetFinders == null)
            {
                return;
            }

            foreach (var finder in TargetFinders)
            {
                if (finder == null)
                {
                    continue;
                }

                PingableItem target = finder.GetTarget(out Vector3 localPos);
                if (target == null)
                {
                    continue;
                }

                int index = Mathf.Max(0, target.PingDefinitons.IndexOf(PingDef));
                var info = new PingComponent.PingTargetInfo { Item = target, PingDefinitionIndex = index, Position = localPos };
                PingComponent.Instance.SharePing(PingDef, info);
                return;
            }
        }
    }
}
