using UnityEngine;

namespace SYSALIN.Game
{
    /// <summary>
    /// Shows the tutorial's messages; knows whether an extra tutorial sequence has begun.
    /// </summary>
    public class TutorialMessageController : MonoBehaviour
    {
        /// <summary>
        /// Set while an additional tutorial sequence is under way.
        /// </summary>
        public static bool HasAdditionalTutorialStarted;
    }
}
