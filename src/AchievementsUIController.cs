/*
 * Runs the achievements tab of a career screen on top of a generic career UI base. Init reads the
 * tab header and count label, fills the tab labels with localized text and sorts entries by each
 * achievement's index. Progress, completion and claim state all come from
 * PlayerTaskHandler.Singleton, and those queries return 0 or false when it is absent. Claim grants
 * the reward, then a coroutine waits until the handler reports the achievement as claimed before
 * it refreshes that entry and the "ready/total" counter.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Localization;
using UnityEngine.UIElements;

public partial class AchievementsUIController : CareerUIBase<ResourceAssets.AchievementContainer, Achievement, ResourceAssets.AchievementDef, AchievementsUIController.AchievementEntry>
{
    /// <summary>
    /// Each child of this header must be a TextElement whose userData holds a LocalizedString,
    /// because SetLocalizedPlatformStrings casts both.
    /// </summary>
    public VisualElement tabHeader;

	public override void Init()
	{
		base.Init();
        tabHeader = Root.Q("TabHeader");
        // UpdateUnclaimed writes to this label, so Init must run before any entry update or claim.
        entryCount = Root.Q<Label>("EntryCount");

        SetLocalizedPlatformStrings();

        // The comparison dereferences PlayerTaskHandler.Singleton, so the handler must exist when
        // Init runs.
        SortEntries();
    }


    public void SetLocalizedPlatformStrings()
    {
        foreach (VisualElement tabElement in tabHeader.Children())
        {
            // A userData of another type throws InvalidCastException. A null userData casts to
            // null, and the next line then throws.
            LocalizedString tmp_text = (LocalizedString)tabElement.userData;
            ((TextElement)tabElement).text = tmp_text.GetLocalizedString();
        }
    }

    public void SortEntries()
    {
        entries.Sort(CompareEntriesByIndex);
    }

    public override  void UpdateAllEntries()
    {
        base.UpdateAllEntries();

        UpdateUnclaimed();
	}

    public virtual void UpdateUnclaimed()
    {
        // Counts achievements that are unclaimed, not hidden and finished; the denominator is
        // every entry shown. Example: an unclaimed visible achievement at progress 3 of 5 is
        // counted and then uncounted, so it adds 0.
        count = 0;
        foreach(Achievement achievement in PlayerTaskHandler.Singleton.GetAchievements())
        {
            if(!achievement.rewardClaimed && !achievement.hiddenAchievement)
            {
                count++;

                if (achievement.GetProgress() < achievement.GetRequirement())
                {
                    count--;
                }
            }
        }

        entryCount.text = $"{count}/{entries.Count}";
    }

    public override void Claim(ResourceAssets.AchievementDef def)
    {
        // Both checks guard the reward, so a claimed or unfinished achievement grants nothing and
        // starts no coroutine.
        if (!IsClaimed(def) && IsCompleted(def))
        {
            def.GenAndRewardResource();
            StartCoroutine(ShowClaimed(def));
        }
    }

    /// <summary>
    /// The claim lands when the profile's token and reward calls come back; the entry and the
    /// unclaimed count are shown again then.
    /// </summary>
    public System.Collections.IEnumerator ShowClaimed(ResourceAssets.AchievementDef def)
    {
        // Polls once per frame. If the claim is never recorded, the coroutine keeps waiting until
        // the component stops it.
        yield return new WaitUntil(() => IsClaimed(def));
        UpdateEntry(def);
        UpdateUnclaimed();
    }

    public override bool ShouldShowTask(ResourceAssets.AchievementDef def)
    {
        // Hidden achievements are listed only while animateHover equals TO_INVISIBLE.
        if (def.HiddenAchievement && animateHover != AnimateHover.TO_INVISIBLE)
            return false;

        return true;
    }

    public override AchievementEntry InstantiateNewEntry()
    {
        VisualElement entryElement = template.Instantiate();
        return new AchievementEntry(this,
            entryElement.Q<VisualElement>("Panel"));
    }

    public override bool TryGetContextInfo(ResourceAssets.AchievementDef taskDef, out ResourceAssets.IResourceAssetContextInfo info)
    {
        return ResourceAssets.ResourceDatabase.TryGetAchievementContext(taskDef, out info);
    }

    public override int GetProgress(ResourceAssets.AchievementDef def)
    {
        if (PlayerTaskHandler.Singleton == null)
            return 0;

        // Caches the handler in the base field on every query.
        taskHandler = PlayerTaskHandler.Singleton;
        return taskHandler.GetAchievementProgress(def);
    }

    public override int GetCompletionRequirement(Achievement task)
    {
        return task.GetRequirement();
    }

    public override List<ResourceAssets.IPresentableResourceAsset> GetRewardPresentables(Achievement task)
    {
        return task.GetRewardPresentables();
    }

    public override bool IsCompleted(ResourceAssets.AchievementDef def)
    {
        if (PlayerTaskHandler.Singleton == null)
            return false;

        taskHandler = PlayerTaskHandler.Singleton;
        return taskHandler.IsAchievementComplete(def);
    }

    public override bool IsClaimed(ResourceAssets.AchievementDef def)
    {
        if (PlayerTaskHandler.Singleton == null)
            return false;

        taskHandler = PlayerTaskHandler.Singleton;
        return taskHandler.IsAchievementRewardClaimed(def);
    }


    public int CompareEntriesByIndex(KeyValuePair<ResourceAssets.AchievementDef, CareerEntryBase> a, KeyValuePair<ResourceAssets.AchievementDef, CareerEntryBase> b)
    {
        // Ascending by index. Example: indexes 2 and 5 give -3, so a sorts before b.
        return PlayerTaskHandler.Singleton.GetAchievement(a.Key).index - PlayerTaskHandler.Singleton.GetAchievement(b.Key).index;
    }
}
