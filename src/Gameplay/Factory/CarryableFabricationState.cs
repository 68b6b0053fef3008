using System;
using UnityEngine;

namespace Gameplay.Factory
{
    /// <summary>
    /// Where a carryable stands with the fabricator: a blank waiting to be printed on, a printed
    /// copy, or an original.
    /// </summary>
    public class CarryableFabricationState : MonoBehaviour
    {
        public enum States
        {
            Original,
            Blank,
            Printed
        }

        public States State = States.Original;

        /// <summary>
        /// Whether the carryable belongs to the mission in progress; such blanks are recycled.
        /// </summary>
        public bool CurrentMission;

        /// <summary>
        /// The item a printed copy is a copy of.
        /// </summary>
        public GUIDUnion PrintedGuid;

        /// <summary>
        /// Raised when a printed copy turns out not to match what it was printed from.
        /// </summary>
        public Action OnDataMismatch;

        /// <summary>
        /// A printed copy must carry the item it was printed from; a copy without one is marked
        /// blank again.
        /// </summary>
        public void CheckDataMatchesObject()
        {
            if (State == States.Printed && PrintedGuid == default)
            {
                State = States.Blank;
                OnDataMismatch?.Invoke();
            }
        }
    }
}
