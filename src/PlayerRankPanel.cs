using Newtonsoft.Json;
using PlayFab;
using PlayFab.ClientModels;
using System;
using System.Collections.Generic;
using SYSALIN.Profile;
using Client;
using UI.Core;
using UnityEngine;
using UnityEngine.UIElements;
using UnityEngine.UIElements.Experimental;
using ResourceAssets;

/// <summary>
/// Class <see cref="PlayerRankPanel"/> helps control a few aspects of the player profile,
/// And also displays reward items unlocked when they have enough exp
/// </summary>
[Serializable]
public class PlayerRankPanel : IDisposable
{
    public Label rankName;
    public Label currentEXP;
    public Label maxEXP;

    public ProgressBar expBar;
    public VisualElement recentUnlocksContainer;
    public VisualElement nextUnlocksContainer;

    public VisualTreeAsset unlockItemPrefab;

    public Label playerRank;
    public Label playerLevel;
    public Label playerName;

    #region SetCurrentRank

    /// <summary>
    /// This updates numerical value of <see cref="Label" />s and compute if its value earned gives player right to move up to a new <see cref="FaunaRank" />
    /// </summary>
    /// <param name="a"><see cref="RankData"/> exp value</param>
    public void Update(int a)
    {
        // Item1 is the current EXP, Item2 the EXP needed and Item3 the bar fill. Item4 is not used
        // here.
        Tuple<int, int, int, int> calculatedXpAmounts = FaunaProfileManager.Instance.CalculateExpToNextLevel();

        FaunaRank rank        = this.GetLocalizedRank();
        string    rankLabel   = rank.Description.Get();
        int       currentRank = rank.Level;
        // The unlock lists are rebuilt only when the rank label text changes, not on every EXP
        // update.
        if (playerRank.text != rankLabel)
        {
            playerRank.text = rankLabel;
            SetUnlocks(recentUnlocksContainer, currentRank);
            SetUnlocks(nextUnlocksContainer, currentRank + 1);
        }
        playerName.text  = FaunaProfileManager.Instance.PlayerName;
        playerLevel.text = $"{FaunaProfileManager.Instance.RankProgress.Level}";
        currentEXP.text  = $"{calculatedXpAmounts.Item1}";
        maxEXP.text      = $"{calculatedXpAmounts.Item2}";
        expBar.value     = calculatedXpAmounts.Item3;
    }

    #endregion

    #region BuildRankPanel and methods for spawning necessary UIElements

    /// <summary>
    /// Create Unlocks and add them to their respective containers, clearing them if there were any there before.<para />
    /// We always have at least FaunaRank (0) so do the current rank, and add unlocks after that rank up
    /// </summary>
    /// <param name="container"></param>
    /// <param name="rank"></param>
    public void SetUnlocks(VisualElement container, int rank)
    {
        List<string> unlocks = this.GetUnlocks(rank);

        Label l;

        //There are no Unlocks for the current Rank
        if (unlocks.Count == 0)
        {
            container.Clear();
            TemplateContainer prefab = unlockItemPrefab.Instantiate();
            container.Add(prefab);
            l             = prefab.Q<Label>("Unlock");
            l.style.top   = new StyleLength(new Length(100, LengthUnit.Percent));
            l.style.left  = new StyleLength(new Length(25, LengthUnit.Percent));
            l.text        = "NONE";
            l.style.color = new StyleColor(new Color32(0x58, 0x58, 0x58, 0xff));

            return;
        }

        container.Clear();

        foreach (string unlock in unlocks)
        {
            TemplateContainer prefab = unlockItemPrefab.Instantiate();
            container.Add(prefab);

            l       = prefab.Q<Label>("Unlock");
            l.style.left = 55;

            ItemConfiguration.ItemData data = ItemConfiguration.GetItemData(unlock);
            l.text = data.name.Get();
            // This runs after the assignment, so it applies only when the localized name comes
            // back null.
            l.text ??= unlock;
        }
    }

    public void Dispose()
    {
        
    }

    #endregion
}
