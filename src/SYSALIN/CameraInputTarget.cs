using System.Collections.Generic;

namespace SYSALIN
{
    /// <summary>
    /// The objects that asked for a camera's input; the one that asked last has it until it lets
    /// go.
    /// </summary>
    public class CameraInputTarget
    {
        private readonly List<object> targets = new List<object>();

        /// <summary>
        /// The object that has the input now; setting it replaces every earlier request.
        /// </summary>
        public object Target
        {
            get => targets.Count > 0 ? targets[targets.Count - 1] : null;
            set
            {
                targets.Clear();
                if (value != null)
                {
                    targets.Add(value);
                }
            }
        }

        public void SetTarget(object target)
        {
            if (target == null)
            {
                return;
            }

            targets.Remove(target);
            targets.Add(target);
        }

        public void RemoveTarget(object target)
        {
            targets.Remove(target);
        }
    }
}
