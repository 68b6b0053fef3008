using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Client
{
    /// <summary>
    /// Keeps the results the server sent after the last game and the post-game feedback nodes
    /// (such as the bulletin's composite news) that are active or show their feedback cue.
    /// </summary>
    public class PostGameManager
    {
        public static PostGameManager Instance { get; } = new PostGameManager();

        /// <summary>
        /// The results of the last game as the server sent them; null until they arrive.
        /// </summary>
        public ServerPostGameResults ServerPostGameResults;

        public readonly HashSet<CompositeNewsFeedback> activatedNodes = new HashSet<CompositeNewsFeedback>();
        public readonly HashSet<CompositeNewsFeedback> enabledFeedback = new HashSet<CompositeNewsFeedback>();

        public bool TryGetServerPostGameResults(out ServerPostGameResults results)
        {
            results = ServerPostGameResults;
            return results != null;
        }

        /// <summary>
        /// Marks the node activated; false when it already was.
        /// </summary>
        public bool TryActivateNode(CompositeNewsFeedback node)
        {
            return activatedNodes.Add(node);
        }

        /// <summary>
        /// Turns the node's feedback cue on; false when it already was on.
        /// </summary>
        public bool TryEnableFeedback(CompositeNewsFeedback node)
        {
            return enabledFeedback.Add(node);
        }

        /// <summary>
        /// Turns the node's feedback cue off; false when it was not on.
        /// </summary>
        public bool TryDisableFeedback(CompositeNewsFeedback node)
        {
            return enabledFeedback.Remove(node);
        }

        /// <summary>
        /// After the given seconds, forgets the activated nodes and their feedback, so the next
        /// post-game news starts fresh.
        /// </summary>
        public IEnumerator ResetNewsAfterTime(float seconds)
        {
            yield return new WaitForSeconds(seconds);
            activatedNodes.Clear();
            enabledFeedback.Clear();
        }
    }
}
