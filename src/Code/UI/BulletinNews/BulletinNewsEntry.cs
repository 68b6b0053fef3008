/*
 * Defines one news item as an asset: its sprite, localized headline, image animation, category,
 * breaking flag, voice speaker events and the result criteria that gate it. CanAppear passes if
 * any criterion accepts the given results.
 */
using System.Collections.Generic;
using SYSALIN.Client;
using SYSALIN.Client.Audio;
using UnityEngine;

namespace Code.UI.BulletinNews
{
    [CreateAssetMenu(menuName = "SYSALIN/Bulletin News/Bulletin News Entry", fileName = "NewsEntry_")]
    public class BulletinNewsEntry : ScriptableObject
    {
        [SerializeField] public Sprite newsSprite;
        [SerializeField] public DefaultableLocalizedString headline;

        [SerializeField] public AnimationType animateType;

        [SerializeField] public BulletinNewsCategory newsCategory;

        [SerializeField] public bool isBreakingNews;

        [SerializeReference]
        public List<GameResultsCriteria> gameResultCriteria;

        public string Headline => headline.String;
        public Sprite NewsSprite => newsSprite;

        [SpeakerEvent]
        [SerializeField]
        public string[] speakerEvents;
        public string[] SpeakerEvents => this.speakerEvents;
        public AnimationType AnimateType => animateType;
        public BulletinNewsCategory NewsCategory => newsCategory;
        public bool IsBreakingNews => isBreakingNews;

        /// <summary>
        /// Unity stores enum fields as their integer values, so reordering these members changes
        /// what existing assets select.
        /// </summary>
        public enum AnimationType
        {
            None,
            Zoom,
            ToRight,
            ToLeft,
            Upwards,
            Downwards,
        }

        /// <summary>
        /// Stops at the first criterion that is met; an empty list yields false, so such an entry
        /// never appears.
        /// </summary>
        public bool CanAppear(GameResults gameResults)
        {
            foreach (var criteria in gameResultCriteria)
            {
                if (criteria.IsCriteriaMet(gameResults))
                    return true;
            }

            return false;
        }
    }
}
