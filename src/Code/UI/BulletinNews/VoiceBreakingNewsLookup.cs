using System;
using System.Collections.Generic;

namespace Code.UI.BulletinNews
{
    /// <summary>
    /// A special voice for a news line: the voice keys one of which is said in its place.
    /// </summary>
    [Serializable]
    public class VoiceBreakingNewsLookup
    {
        /// <summary>
        /// Voice keys to pick from.
        /// </summary>
        [Serializable]
        public class KeyList : List<string>
        {
            /// <summary>
            /// One of the keys at random; null when there are none.
            /// </summary>
            public string Random()
            {
                return Count == 0 ? null : this[UnityEngine.Random.Range(0, Count)];
            }
        }

        public KeyList voicePromiseKeys = new KeyList();
    }
}
