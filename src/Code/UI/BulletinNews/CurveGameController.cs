using System.Collections.Generic;
using FMOD.Studio;
using UnityEngine;

namespace Code.UI.BulletinNews
{
    /// <summary>
    /// Runs the news bulletin of the scene: where it is shown, which lines have a special voice,
    /// the voice instances to muffle, and the voice controller that speaks.
    /// </summary>
    public class CurveGameController : MonoBehaviour
    {
        /// <summary>
        /// Where the bulletin is shown; the voice event's "Type" parameter follows it.
        /// </summary>
        public enum BulletinLocation
        {
            Hub,
            Ship,
            Menu
        }

        public static CurveGameController instance;

        public BulletinLocation CurrentBulletinLocation;

        [SerializeField] public BulletinVoiceController _voiceController;

        /// <summary>
        /// The special voice of each news line's voice key (null for a line without one).
        /// </summary>
        public readonly Dictionary<string, VoiceBreakingNewsLookup> specialVoiceDictionary = new Dictionary<string, VoiceBreakingNewsLookup>();

        /// <summary>
        /// Voice instances playing now, muffled while other sounds need the foreground.
        /// </summary>
        public readonly List<EventInstance> muffleInstances = new List<EventInstance>();

        public void Awake()
        {
            instance = this;
        }

        public void OnDestroy()
        {
            if (instance == this)
            {
                instance = null;
            }
        }
    }
}
