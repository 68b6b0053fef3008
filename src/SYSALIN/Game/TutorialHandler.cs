using System.Collections.Generic;

namespace SYSALIN.Game
{
    /// <summary>
    /// The tutorials this game offers, the ones completed and the ones started, in order.
    /// </summary>
    public class TutorialHandler
    {
        public static TutorialHandler I = new TutorialHandler();

        public readonly HashSet<Tutorial.TutorialId> Available = new HashSet<Tutorial.TutorialId>();
        public readonly HashSet<Tutorial.TutorialId> Completed = new HashSet<Tutorial.TutorialId>();
        public readonly List<Tutorial.TutorialId> Started = new List<Tutorial.TutorialId>();

        public bool HasTutorials => Available.Count > 0;

        public bool HasTutorial(Tutorial.TutorialId id) => Available.Contains(id);

        public bool HasCompletedTutorial(Tutorial.TutorialId id) => Completed.Contains(id);

        public void StartTutorial(Tutorial.TutorialId id)
        {
            Started.Add(id);
        }

        /// <summary>
        /// Start the sequence that begins with this tutorial.
        /// </summary>
        public void StartTutorialSequence(Tutorial.TutorialId id)
        {
            Started.Add(id);
        }
    }
}
