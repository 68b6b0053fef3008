using System;
using System.Collections.Generic;

namespace Gameplay.Defects
{
    /// <summary>
    /// Per-defect notifications for listeners such as context panels: a defect occurring, changing
    /// stage while active, and being fully resolved.
    /// </summary>
    public partial class DefectSystem
    {
        /// <summary>
        /// Raised when a defect becomes active.
        /// </summary>
        public event Action<Defect> OnDefectOccurred;

        /// <summary>
        /// Raised when an active defect is fully repaired.
        /// </summary>
        public event Action<Defect> OnDefectResolved;

        /// <summary>
        /// Raised when an active defect changes stage (escalation or partial repair).
        /// </summary>
        public event Action<Defect> OnDefectResolutionState;

        [NonSerialized]
        private readonly HashSet<Defect> knownActiveDefects = new HashSet<Defect>();

        /// <summary>
        /// The first active defect, if any.
        /// </summary>
        public bool TryGetDefect(out Defect defect)
        {
            if (this.AvailableDefects != null)
            {
                foreach (var d in this.AvailableDefects)
                {
                    if (d != null && d.IsActive)
                    {
                        defect = d;
                        return true;
                    }
                }
            }

            defect = null;
            return false;
        }

        /// <summary>
        /// Sorts a state change of a defect into occurred, resolved or a stage change.
        /// </summary>
        public void RaiseDefectEvents(Defect d)
        {
            if (d == null)
            {
                return;
            }

            if (!d.IsActive)
            {
                if (this.knownActiveDefects.Remove(d))
                {
                    this.OnDefectResolved?.Invoke(d);
                }

                return;
            }

            if (this.knownActiveDefects.Add(d))
            {
                this.OnDefectOccurred?.Invoke(d);
            }
            else
            {
                this.OnDefectResolutionState?.Invoke(d);
            }
        }
    }
}
