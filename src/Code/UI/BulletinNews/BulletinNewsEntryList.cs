/*
 * Holds an ordered list of news assets and filters it. ValidNewsEntries returns a new list, in the
 * original order, of the entries whose CanAppear accepts the given results, or an empty list when
 * none do.
 */
using System.Collections.Generic;
using SYSALIN.Client;
using UnityEngine;

namespace Code.UI.BulletinNews
{
	[CreateAssetMenu(menuName = "SYSALIN/Bulletin News/Bulletin News List", fileName = "BulletinNewsList", order = 1)]
	public class BulletinNewsEntryList : ScriptableObject
    {
        [SerializeField]
        public List<BulletinNewsEntry> newsEntries;

        public IReadOnlyList<BulletinNewsEntry> NewsEntries => newsEntries;

        public IReadOnlyList<BulletinNewsEntry> ValidNewsEntries(GameResults gameResults)
        {
            var validEntries = new List<BulletinNewsEntry>();
            foreach (var newsEntry in newsEntries)
            {
                if (newsEntry.CanAppear(gameResults))
                    validEntries.Add(newsEntry);
            }

            return validEntries;
        }
    }
}
