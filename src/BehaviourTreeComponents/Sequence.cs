/*
 * Triggers every target in array order with the same source, discards their results and always
 * reports success.
 */
using UnityEngine;

namespace BehaviourTreeComponents
{
    public class Sequence : BehaviourTreeBase
    {
        [SerializeField]
        public BehaviourTreeBase[] targets;

        public override BehaviourResult Trigger(BehaviourTreeBase source)
        {
            foreach (var target in targets)
            {
                target.Trigger(source);
            }
            
            return BehaviourResult.Success;
        }
    }
}
