/*
 * Turns an XP gain into the list of bar steps RewardExpBar plays. GetSequence adds every addition
 * to the current XP, asks the rank structure for the ranks that total passes through, and walks
 * them with one reused XpSliderData. It adds a copy to the list each time the rank changes during
 * a rank-up or the walk is in favor levels, each carrying titles for the rank reached and a source
 * from the matching addition. When no ranks come back, a single step is built from the current
 * assigned rank model.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UIElements;

public class XPSliderFactory
{
    public static List<XpSliderData> GetSequence(int rank, int favorRank, long currentXP, List<XPSource> xpAdditions)
    {
        long xp = currentXP;

        for (int i = 0; i < xpAdditions.Count; i++)
        {
            xp += xpAdditions[i].XP;
        }

        List<RankContext> ranks = RankManager.Structure.CalculateRankByXp(xp);

        List<XpSliderData> state = new List<XpSliderData>();

        // One struct value is mutated through the loop; state.Add stores a copy, so later changes
        // do not alter steps already added.
        XpSliderData currentState = new XpSliderData(rank, false);

        var lastRank = 0;
        for(int i = 0; i < ranks.Count; i++)
        {
            currentState.MaxXP = ranks[i].MaxExp;

            // If this is favor rank only then check for favor limit, otherwise check for rank max level
            if ((currentState.IsInFavorLevels && ranks[i].RankMaxedOut) || (!currentState.IsInFavorLevels && ranks[i].RankNumber >= RankManager.Structure.RankLimit))
            {
                // At the cap the bar is shown full, and Rank is this rank only when already
                // ranking up, otherwise the previous one.
                currentState.TargetXP = ranks[i].MaxExp;

                if (currentState.RankingUp)
                {
                    currentState.Rank = ranks[i].RankNumber;
                    currentState.NextRank = 0;
                    currentState.nextTitle = "";
                } else
                {
                    currentState.Rank = lastRank;
                    currentState.NextRank = 0;
                    currentState.nextTitle = "";
                }

                currentState.Animate = currentState.RankingUp;
            } else
            {
                currentState.TargetXP = ranks[i].CurrentExp;
                // Every rank after the first counts as a rank-up.
                currentState.RankingUp = i > 0;
                currentState.NextRank = ranks[i].RankNumber;
            }

            // Indexed by rank position; ranks beyond the end of xpAdditions reuse the last addition.
            if (xpAdditions.Count > 0)
            {
                XPSource addition = xpAdditions[Mathf.Min(i, xpAdditions.Count - 1)];
                currentState.Source = addition.Source;
                currentState.SourceXP = addition.XP + " Faction Support Exp.";
            }
            else
            {
                currentState.Source = "";
                currentState.SourceXP = "";
            }

            // Trace for ranks 4, 5 and 6: the rank-4 pass adds nothing, the rank-5 pass adds a
            // step with Rank 4, titles built for ranks 5 and 6 and TargetXP 0, and the rank-6 pass
            // adds the last step with Rank 5 and that rank's CurrentExp.
            if ((currentState.RankingUp && lastRank != ranks[i].RankNumber) || currentState.IsInFavorLevels)
            {
                currentState.IsInFavorLevels = ranks[i].FavorRankNumber > 0;
                currentState.AnimateRank = currentState.RankingUp && lastRank != ranks[i].RankNumber;

                currentState.title = Localization.GetText($"Rank {ranks[i].RankNumber}") + (currentState.IsInFavorLevels?$" - {Localization.GetText("Reputation")} {ranks[i].FavorRankNumber}":"");
                currentState.nextTitle = Localization.GetText($"Rank {ranks[i].RankNumber+1}") + (currentState.IsInFavorLevels ? $" - {Localization.GetText("Reputation")} {ranks[i].FavorRankNumber + 1}" : "");
                    // Every step but the one for the final rank starts empty and animates; the
                    // final one animates only when ranking up.
                    if (i < ranks.Count - 1)
                {
                    currentState.TargetXP = 0;
                    currentState.Animate = true;
                    currentState.RankingUp = true;
                } else
                {
                    currentState.Animate = currentState.RankingUp;
                }

                state.Add(currentState);
                
                currentState.Rank = ranks[i].RankNumber;
                currentState.RankingUp = true;
            }

            currentState.Rank = ranks[i].RankNumber;
            currentState.MaxXP = ranks[i].MaxExp;
            // Animate stays true only until the first step has been added.
            currentState.Animate = state.Count == 0;
            // Here the flag can only be turned on; only the step branch above can turn it off.
            currentState.IsInFavorLevels |= ranks[i].FavorRankNumber > 0;
            lastRank = ranks[i].RankNumber;
        }

        if (ranks.Count == 0)
        {
            currentState.RankingUp = true;

            RankModel rankModel = RankManager.CurrentContext.GetAssignedRankModel(0);

            currentState.title = Localization.GetText($"Rank {rankModel.RankNumber}") + (currentState.IsInFavorLevels ? $" - {Localization.GetText("Reputation")} {rankModel.FavorRankNumber}" : "");
            // At the favor maximum the bar is full and no next rank or next title is set;
            // otherwise it shows current XP toward the next rank.
            if(currentState.IsInFavorLevels && rankModel.IsFavorMaxRank)
            {
                currentState.Rank = rankModel.RankNumber;
                currentState.TargetXP = rankModel.MaxExp;
            } else
            {
                currentState.nextTitle = Localization.GetText($"Rank {rankModel.RankNumber+1}") + (currentState.IsInFavorLevels ? $" - {Localization.GetText("Reputation")} {rankModel.FavorRankNumber + 1}" : "");
                currentState.Rank = rankModel.RankNumber;
                currentState.TargetXP = rankModel.CurrentExp;
                currentState.NextRank = rankModel.RankNumber + 1;
            }
            
            currentState.MaxXP = rankModel.MaxExp;

            // Unlike the loop, this single step always takes the last addition's source.
            if (xpAdditions.Count > 0)
            {
                currentState.Source = xpAdditions[^1].Source;
                currentState.SourceXP = xpAdditions[^1].XP + " Faction Support Exp.";
            }
            else
            {
                currentState.Source = "";
                currentState.SourceXP = "";
            }

            state.Add(currentState);
        }

        return state;
    }
}
