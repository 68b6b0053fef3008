/*
 * Trigger takes a source node and returns FAILED (0, the default) or Success.
 */
using UnityEngine;

namespace BehaviourTreeComponents
{
    public enum BehaviourResult
    {
        FAILED,
        Success
    }

    public abstract class BehaviourTreeBase : MonoBehaviour
    {
        public abstract BehaviourResult Trigger(BehaviourTreeBase source);
    }
}
