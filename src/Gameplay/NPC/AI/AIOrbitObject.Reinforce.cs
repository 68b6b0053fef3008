using System;
using SYSALIN.Space;

namespace Gameplay.NPC.AI
{
    public partial class AIOrbitObject
    {
        /// <summary>
        /// Whether the unit is destroyed or being destroyed.
        /// </summary>
        public bool isDead => IsDead;

        /// <summary>
        /// The state of the behaviour the unit's AI runs now; Idle without an AI.
        /// </summary>
        public NPCState behaviourState => ai != null ? ai.NPCState : NPCState.Idle;

        /// <summary>
        /// The unit's profile: what it counts for among reinforcements.
        /// </summary>
        public AIUnitProfile profile = new AIUnitProfile();

        private OrbitObjectCallback onDestroyCallback;

        /// <summary>
        /// Callbacks run with the unit when it is destroyed.
        /// </summary>
        public OrbitObjectCallback OnDestroyCallback
        {
            get
            {
                if (onDestroyCallback == null)
                {
                    onDestroyCallback = new OrbitObjectCallback();
                    OnDestroyed += onDestroyCallback.Invoke;
                }
                return onDestroyCallback;
            }
        }
    }

    /// <summary>
    /// What an AI unit counts for: the intensity it adds to the reinforcements kept up around it.
    /// </summary>
    [Serializable]
    public class AIUnitProfile
    {
        /// <summary>
        /// The intensity the unit adds while alive (1 each unless set).
        /// </summary>
        public float Intensity = 1f;
    }

    /// <summary>
    /// Callbacks run with an orbit object (its owner).
    /// </summary>
    public class OrbitObjectCallback
    {
        private Action<OrbitObject> callbacks;

        /// <summary>
        /// Adds a callback.
        /// </summary>
        public void RegisterCallback(Action<OrbitObject> callback)
        {
            callbacks += callback;
        }

        /// <summary>
        /// Removes a callback.
        /// </summary>
        public void UnregisterCallback(Action<OrbitObject> callback)
        {
            callbacks -= callback;
        }

        /// <summary>
        /// Runs the callbacks with the owner.
        /// </summary>
        public void Invoke(OrbitObject owner)
        {
            callbacks?.Invoke(owner);
        }
    }
}
