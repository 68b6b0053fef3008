using UnityEngine;

namespace SYSALIN
{
    /// <summary>
    /// A twist quest: whether it fixes the sectors it starts in, its difficulty and its detail
    /// page.
    /// </summary>
    public class TwistQuestAsset : MonoBehaviour
    {
        public bool ForcesSectorOrigins;
        public int TaskDifficulty;
        public DetailPage DetailPageConfig = new DetailPage();

        /// <summary>
        /// What the quest's detail page shows.
        /// </summary>
        [System.Serializable]
        public class DetailPage
        {
            public string displayName;
        }
    }
}
