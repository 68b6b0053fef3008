/*
 * Builds the bulletin's news list once per seed and announces it. Init returns at once if news
 * already exists. Otherwise it generates the list, sets NewsAvailable (which raises
 * OnCompositeNewsAvailable) and runs the caller's callback. Generation tries the results-based
 * lists when server results exist, and falls back to seeded generic fillers.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Client;
using SYSALIN.Utils;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Code.UI.BulletinNews
{
    public class BulletinNewsSupplier : MonoBehaviour
    {
        public event Action<bool> OnCompositeNewsAvailable;
        [SerializeField] public int wantedNewsEntries = 3;
        
        [SerializeField] public List<BulletinNewsEntryList> resultsBasedNewsEntryLists;
        [SerializeField] public BulletinNewsEntryList genericFillerNewsList;
         public List<BulletinNewsEntry> newsEntries;
        public Action newsSupplyCallbackAction;

        public IReadOnlyList<BulletinNewsEntry> NewsEntries => newsEntries;
        public bool newsAvailable;
        /// <summary>
        /// The setter raises the event on every assignment, even when the value does not change.
        /// </summary>
        public bool NewsAvailable
        {
            get => newsAvailable;
            set
            {
                newsAvailable = value;
                OnCompositeNewsAvailable?.Invoke(value);
            }
        }

        public void Init(Action targetCallbackAction, int seed)
        {
            if (newsAvailable)
                return;
            
            GenerateNewsList(seed);
            NewsAvailable = true;
            targetCallbackAction();
        }

        public void GenerateNewsList(int seed)
        {
            newsEntries = new List<BulletinNewsEntry>();

            BulletinNewsEntry previousGameResultsBasedNewsEntry = null;
            
            // At most one results-based entry is taken: lists whose pick is null are skipped, and
            // the loop breaks after the first list whose pick is not null.
            if (PostGameManager.Instance.TryGetServerPostGameResults(out var results))
            {
                foreach (var nextResultsBasedNewsList in resultsBasedNewsEntryLists)
                {
                    var newsEntry = nextResultsBasedNewsList.ValidNewsEntries(results._result.Result._gameResults).GetRandomElement(seed);
                    if (newsEntry == null)
                        continue;
                    
                    // Get an entry for the next headline, but make sure it's different from the last one
                    if (newsEntries.Count == 0)
                    {
                        previousGameResultsBasedNewsEntry = newsEntry;
                        newsEntries.Add(newsEntry);
                    }
                    else
                    {
                        var antiDuplicationEntry = newsEntry;

                        while (antiDuplicationEntry == previousGameResultsBasedNewsEntry)
                        {
                            antiDuplicationEntry = genericFillerNewsList.NewsEntries.GetRandomElement(seed);
                        }    
                        
                        newsEntries.Add(antiDuplicationEntry);
                    }

                    break;
                }
            }

            // Fillers are fetched only when no results-based entry was chosen, so the list holds
            // either that single entry or up to wantedNewsEntries fillers.
            if (newsEntries.Count == 0)
                FetchGenericFillerNewsEntries(wantedNewsEntries, seed);
        }

        public BulletinNewsEntry FetchResultsBasedNewsEntry(GameResults previousGameResults)
        {
            foreach (var nextResultsBasedNewsList in resultsBasedNewsEntryLists)
            {
                // Unlike the pick in GenerateNewsList, this one passes no seed.
                var newsEntry = nextResultsBasedNewsList.ValidNewsEntries(previousGameResults).GetRandomElement();
                if (newsEntry == null)
                    continue;

                return newsEntry;
            }

            return null;
        }

        public void FetchGenericFillerNewsEntries(int count, int seed)
        {
            var random = new System.Random(seed);
            // Filler lists are filtered with null results, so a filler shows only if one of its
            // criteria accepts null. This count caps the loop: asking for 3 with 2 valid fillers
            // yields 2.
            var maxReplacements = genericFillerNewsList.ValidNewsEntries(null).Count;
            for (var i = 0; i < count; i++)
            {
                if (i >= maxReplacements)
                    break;

                var retryOnDuplication = 0;
                while (true)
                {
                    // Each slot gets up to 21 draws. If all of them repeat earlier picks, the
                    // method logs an error and returns, leaving any later slots unfilled.
                    if (retryOnDuplication++ > 20)
                    {
                        Debug.LogError("After 20 retries couldn't find a new news article that hasn't already been selected previously!");
                        return;
                    }
                    
                    // Seeded, so every client draws the same fillers.
                    var genericFillerNewsEntry = genericFillerNewsList.ValidNewsEntries(null).RandomUsing(random);
                    
                    if (newsEntries.Contains(genericFillerNewsEntry))
                        continue;

                    newsEntries.Add(genericFillerNewsEntry);
                    break;
                }
            }
        }
    }
}
