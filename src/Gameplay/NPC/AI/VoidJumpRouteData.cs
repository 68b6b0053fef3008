using System;
using System.Collections.Generic;
using SYSALIN.Space;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// The current jump of each jumper, by its orbit object id, and the route last changed; every
    /// change of a jumper's jump is told to the listeners.
    /// </summary>
    public class VoidJumpRouteData
    {
        private readonly Dictionary<int, VoidJumpInstanceData> jumpsByJumperId = new Dictionary<int, VoidJumpInstanceData>();

        /// <summary>
        /// Raised with a jumper's jump data each time its state is set.
        /// </summary>
        public event Action<VoidJumpInstanceData> OnJumperStateChanged;

        /// <summary>
        /// The jump whose state was set last.
        /// </summary>
        public VoidJumpInstanceData CurrentRoute { get; private set; }

        /// <summary>
        /// Keeps the jump as its jumper's current one and tells the listeners.
        /// </summary>
        public void SetJumperState(VoidJumpInstanceData jumpData)
        {
            if (jumpData == null)
            {
                return;
            }
            jumpsByJumperId[jumpData.JumperOrbitId] = jumpData;
            CurrentRoute = jumpData;
            OnJumperStateChanged?.Invoke(jumpData);
        }

        /// <summary>
        /// The jumper's current jump; null when it is not jumping.
        /// </summary>
        public VoidJumpInstanceData GetDataForJumper(OrbitObject jumper)
        {
            return jumper == null ? null : GetCurrentJumpDataByObjectId(jumper.Id);
        }

        public VoidJumpInstanceData GetCurrentJumpDataByObjectId(int objectId)
        {
            return jumpsByJumperId.TryGetValue(objectId, out var jumpData) ? jumpData : null;
        }

        /// <summary>
        /// Forgets the jumper's jump once it is over.
        /// </summary>
        public void ClearJumper(int objectId)
        {
            jumpsByJumperId.Remove(objectId);
        }
    }
}
