/*
 * Drives the reward screen's experience bar and rank-unlock list. XpSliderData is one step of the
 * bar, XPSource one XP gain, and RewardExpBar takes a list of steps in AddXP: it applies the last
 * step to the rank display, queues source labels and totals as scheduled items in animationItems,
 * and ShowSequence then fires or, when instant, drops them. SetupContainers, called by Init, finds
 * the named child elements, so Init must run before AddXP or the reward methods. AddReward builds
 * one unlock element per reward keyed by GUID, and ShowUnlocks marks all of them unlocked.
 */
using SYSALIN.Rewards;
using System;
using System.Collections.Generic;
using System.Linq;
using UI.Core;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.UIElements;

[Serializable]
public struct XpSliderData
{
    public long TargetXP;
    public long MaxXP;
    public int Rank;
    public int NextRank;
    public bool Animate;
    public bool AnimateRank;
    public string title;
    public string nextTitle;

    public string Source;
    public string SourceXP;

    public bool RankingUp;

    public bool IsInFavorLevels;

    /// <summary>
    /// Zero whenever TargetXP is zero, which also keeps a 0/0 step at 0; otherwise a ratio, e.g.
    /// 250 of 1000 gives 0.25.
    /// </summary>
    public float Progress => TargetXP == 0 ? 0 : (float)TargetXP / MaxXP;

    public XpSliderData(int rank, bool isInFavorLevels)
    {
        TargetXP = 0;
        MaxXP = 0;
        Rank = rank;
        NextRank = 0;
        Animate = false;
        AnimateRank = false;
        RankingUp = false;
        title = "";
        nextTitle = "";
        Source = "";
        SourceXP = "";
        IsInFavorLevels = isInFavorLevels;
    }
    public override string ToString()
    {
        return TargetXP + "/" + MaxXP + " to next level (" + Source + " " + SourceXP;
    }
}

[Serializable]
public partial struct XPSource
{
    public long XP;
    public string Source;
    /// <summary>
    /// The this() call zeroes the struct before both fields are set.
    /// </summary>
    public XPSource(long xP, string source) : this()
    {
        XP = xP;
        Source = source;
    }
}

public partial class RewardExpBar : MonoBehaviour
{
    public XPBarAudio XPBarAudio;
    
    public VisualElement backXp;
    public VisualElement frontXp;
    public VisualElement progressBar;
    
    public VisualElement totalContainer;

    public RankDisplayVE rankDisplay;

    public Label currentXP;
    public Label maxXp;

    public List<XpSliderData> sequence = null;
    /// <summary>
    /// Filled by AddReward, which can overwrite the entry for an existing key; ShowUnlocks does
    /// nothing while it is still null.
    /// </summary>
    public Dictionary<GUIDUnion, UnlockVE> shownRewards = null;

    public Label rank;
    public Label title;
    public Label playerName;

    public Label total;
    public Label totalXP;
    public Label rankRewards;

    public VisualElement sourceContainer;
    public VisualElement rankUpContainer;

    public int totalXpAmount;

    public List<IVisualElementScheduledItem> animationItems = new List<IVisualElementScheduledItem>();

    public bool showSources = false;
    public event Action XpAddingFinished;
    /// <summary>
    /// Empties the animation list without pausing its items, unlike Clear, then hides the progress
    /// bar and total container.
    /// </summary>
    public void Init(VisualElement root)
    {
        SetupContainers();
        progressBar.style.display = DisplayStyle.None;

        animationItems.Clear();
        progressBar.style.display = DisplayStyle.None;
        totalContainer.style.display = DisplayStyle.None;
    }

    /// <summary>
    /// The running fill animation, kept so the next SetProgress call can pause it before starting a
    /// new one.
    /// </summary>
    IVisualElementScheduledItem progressSchedule= null;

    public void SetupContainers()
    {
        // Clearing the inline width lets the stylesheet width apply again; on the very first call
        // frontXp is still null and this is skipped.
        if (frontXp != null)
            frontXp.style.width = StyleKeyword.Null;

        //Reset to default
        
        backXp ??= this.Q("back-xp");
        // Each ??= queries only while the field is null, so elements found on an earlier call are
        // kept.
        frontXp ??= this.Q("front-xp");

        progressBar ??= this.Q("progress-bar");

        totalContainer ??= this.Q("total-xp");
        
        //RankDir already exists in vis tree
        rankDisplay ??= this.Q<RankDisplayVE>("rank-display");

        //RankDir already exists in vis tree
        currentXP ??= this.Q<Label>("current-xp");
        maxXp ??= this.Q<Label>("max-xp");

        playerName ??= this.Q("player-name-label") as Label;
        // title and rank are searched inside rankDisplay, so rankDisplay has to be found before
        // them.
        title ??= rankDisplay.Q("title") as Label;

        //RankDir already exists in vis tree
        rank ??= rankDisplay.Q("rank") as Label;

        total ??= this.Q("total-label") as Label;
        totalXP ??= this.Q("total-xp-label") as Label;
        rankRewards ??= this.Q("rank-reward-label") as Label;

        //Ranking is a spawned element and we cant pick it up very easily
        rankUpContainer = this.Q("levelingUpContainer");

        sourceContainer ??= this.Q("source-container");
    }

    //Percentage of bar filld
    public void SetProgress(float f, bool animate)
    {
        // The duration in milliseconds is 200 times the change in width: from 0.25 to 0.75 it is
        // 100, and each tick adds the elapsed time until the width reaches the target.
        if (animate)
        {
            var time = 200f * (f - progressBar.style.width.value.value);

            float actualF = f;

            float startF = progressBar.style.width.value.value;
            {
                progressSchedule?.Pause();
                var f1 = f - startF;
                float elapsed = 0f;

                Debug.Log("Animating from " + startF + " to " + f + " (source %=" + actualF+")");

                progressSchedule = progressBar.schedule.Execute((t) =>
                {
                    //Change  amount
                    elapsed += t.deltaTime;
                    // A zero or negative duration, as when the bar shrinks or stays, makes
                    // progress 1 on the first tick, so the width jumps straight to f.
                    var progress = time > 0 ? Mathf.Clamp01(elapsed / time) : 1f;
                    // The final tick writes f itself rather than an interpolated value, so the
                    // Until check, which compares for equality, can end the item.
                    progressBar.style.width = progress >= 1f ? f : startF + f1 * progress;
                    
                }).StartingIn(0).Every(1).Until(() => progressBar.style.width.value.value == f);
            }
        }
        else
        {
            progressBar.style.width = f;
        }
    }

    public void Apply(XpSliderData state)
    {
        progressBar.style.width = state.Progress;
    }

    //<summary> source element thats created on rewards with rank and xp source, state that has both such data </summary>
    public VisualElement CreateSourceElement(string source, string sourceXP)
    {
        Debug.Log("creating source " + source + " and " + sourceXP);
        VisualElement temp = new VisualElement();
        Label sourceLabel = new Label();
        Label XPLabel = new Label();

        // Both labels start hidden and are shown 500 ms and 1250 ms after creation, the XP label
        // after the source name.
        sourceLabel.style.display = DisplayStyle.None;
        XPLabel.style.display = DisplayStyle.None;

        sourceContainer.Add(temp);
        temp.Add(sourceLabel);
        temp.Add(XPLabel);

        sourceLabel.text = Localization.GetText(source);
        XPLabel.text = Localization.GetText(sourceXP);
        temp.AddToClassList("source-instance-container");
        sourceLabel.AddToClassList("bold-big-type");
        XPLabel.AddToClassList("bold-mid-type");

        animationItems.Add(sourceLabel.schedule.Execute(()=> sourceLabel.style.display = DisplayStyle.Flex).StartingIn(500));
        animationItems.Add(XPLabel.schedule.Execute(()=> XPLabel.style.display = DisplayStyle.Flex).StartingIn(1250));

        return temp;
    }

    /// <summary>
    /// For every element in shownRewards the model is marked unlocked, started and unlocked, its
    /// view refreshed and an unlock event raised; the rank-up element is shown 500 ms later only if
    /// at least one element was processed.
    /// </summary>
    public void ShowUnlocks(int rank,bool isInFavorLevels)
    {
        if (shownRewards == null)
            return;

        List<UnlockVE> unlocks = new();

        foreach(var r in shownRewards)
        {
            var ve = r.Value;
            ve.Q<UnlockPrefabVE>().AddToClassList("faction");
            ve.RewardModel.State = RewardState.Unlocked;
            ve.RewardModel.Start();
            ve.RewardModel.Unlock();
            ve.RewardModelView = ve.RewardModel.View;
            ve.AddToClassList("unlocked");

            var numerical = (ulong)ve.RewardModel.Costs.UnlockCost.Property;

            // At or above FAVOR_REQUIREMENT_START the label is the localised Favor text and the
            // property minus that start, otherwise the localised Rank text and the property
            // itself; with a start S, property S+3 gives Favor 3.
            ve.Q<Label>("rank-label").text =
                (numerical >= RankManager.FAVOR_REQUIREMENT_START ?
                    Localization.GetText("Favor") :
                    Localization.GetText("Rank")) + " "
                + (numerical >= RankManager.FAVOR_REQUIREMENT_START ?
                    numerical - RankManager.FAVOR_REQUIREMENT_START :
                    numerical);

            ve.Q<UnlockVE>().IsNew = true;

            EventManager.Invoke(new RankUnlockedEvent(ve.RewardModel.Costs.UnlockCost.Property, ve.RewardModel.RewardSprite));

            unlocks.Add(ve);
        }

        if (unlocks.Count > 0)
            rankUpContainer.schedule.Execute(()=>XPBarAudio.ShowRankUpElement(null,unlocks)).ExecuteLater(500);
    }

    public void AddRewards(List<RewardModel> rewards)
    {
        var new_rewards = GetComponent<RewardController>().SortRewards(rewards);

        foreach (var reward in new_rewards)
        {
            AddReward(reward);
        }
    }

    public void AddReward(RewardModel reward)
    {
        if (shownRewards == null)
        {
            shownRewards = new();
        }

        var temp = reward.View;
        reward.Progress = null;

        var ve = new UnlockVE(
                    reward,
                    temp,
                    DisplayStyle.None,
                    false);

        var numerical = (ulong)reward.Costs.UnlockCost.Property;

        VisualElement rankContainer = rankUpContainer.Q<VisualElement>("rankContainer");
        
        // The new element stays hidden until a transition on the rank container ends, which sets
        // it to display.
        rankContainer.RegisterCallback<TransitionEndEvent>(e=> ve.style.display = DisplayStyle.Flex);

        // Rewards without a Guid fall back to a key built from the unlock number, e.g. "unlock12".
        GUIDUnion guid = reward.Guid!=null ? new GUIDUnion(reward.Guid.guid) : new GUIDUnion("unlock"+numerical);
        // The existing-key branch needs the freshly built element to already carry the unlocked
        // class; in every other case the entry for the key is overwritten with the new element.
        if (shownRewards.ContainsKey(guid)&&ve.ClassListContains(UserData.UNLOCKED))
        {
            if (ve.ClassListContains("claimed") || ve.ClassListContains("new"))
            {
                if (reward.Type == RewardType.Cosmetic)
                    ve.Q<UnlockVE>().IsNew = false;
                // After 850 ms a claimed element is relabelled new and the dictionary entry is
                // replaced by another UnlockVE built from the same reward and view.
                if(ve.ClassListContains("claimed"))
                rankUpContainer.schedule.Execute(() =>
                {
                    ve.RemoveFromClassList("claimed");
                    ve.AddToClassList("new");

                    var newUnlockVE = new UnlockVE(
                        reward,
                        temp,
                        DisplayStyle.None);

                    shownRewards[guid] = newUnlockVE;
                }
                ).ExecuteLater(850);
                
            }
        }
        else
        {
            Debug.Log("adding " + guid + " to shown rewards ve was null?" + (ve == null));

            shownRewards[guid] = ve;
        }

        if (ve != null)
        {
            var xps = ve.Q<XpLabel>();

            // Below FAVOR_REQUIREMENT_START is a rank reward, otherwise a favor reward; in each
            // arm an empty rank-up queue fills the XP label and passes the amount to
            // addToRankRewards, a queue whose front rank equals the lowest shown rank does the
            // same through the shorter SetData overload, and any other front only clears the
            // label.
            switch (numerical)
            {
                case < RankManager.FAVOR_REQUIREMENT_START:
                    {
                        if (RankManager.RankStructureModel.RankUpQueue.IsEmpty)
                        {
                            xps?.schedule.Execute(() => xps.SetData((ulong)reward.Costs.UnlockCost.Value.Amount, false, false));
                            addToRankRewards((ulong)reward.Costs.UnlockCost.Value.Amount);
                        }
                        else if (RankManager.RankStructureModel.RankUpQueue.Peek().RankModel.RankNumber == LowestShownRank(false))
                        {
                            xps?.schedule.Execute(() => xps.SetData((ulong)reward.Costs.UnlockCost.Value.Amount));
                            addToRankRewards((ulong)reward.Costs.UnlockCost.Value.Amount);
                        }
                        else
                        {
                            xps?.schedule.Execute(() => xps.ClearData());
                        }
                    }
                    break;
                default:
                    {
                        if (RankManager.Structure.RankUpQueue.IsEmpty)
                        {
                            xps?.schedule.Execute(() =>
                            {
                                xps.SetData((ulong)reward.Costs.UnlockCost.Value.Amount, true, false);
                            });
                            addToRankRewards((ulong)reward.Costs.UnlockCost.Value.Amount);
                        }
                        else if (RankManager.RankStructureModel.RankUpQueue.Peek().RankModel.RankNumber == LowestShownRank(true))
                        {
                            xps?.schedule.Execute(() => xps.SetData((ulong)reward.Costs.UnlockCost.Value.Amount, true));
                            addToRankRewards((ulong)reward.Costs.UnlockCost.Value.Amount);
                        }
                        else
                        {
                            xps?.schedule.Execute(() => xps.ClearData());
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Stores showSources on the component, applies the last step to the rank display, optionally
    /// queues source labels, sets header labels and queues the totals, then keeps the steps and
    /// calls ShowSequence; slider must not be null, as Count and Aggregate use it directly.
    /// </summary>
    public void AddXP(List<XpSliderData> slider, bool showSources = true, List<RewardModel> alreadyGivenRewards = null)
    {
        this.showSources = showSources;
        alreadyGivenRewards ??= new List<RewardModel>();

        if (slider.Count > 0)
        {
            // bigSlider is a copy of the last step, since XpSliderData is a struct, so the changes
            // below leave the list untouched.
            var bigSlider = slider[^1];

            if (slider[^1].RankingUp)
            {
                bigSlider.RankingUp = false;

                // When ranking up, the title's last word is read as the new rank: a title ending
                // in 5 is applied with Rank 4 and no animation, then a scheduled Apply passes Rank
                // 5, TargetXP 0 and both animation flags; an unparsable title leaves Rank
                // unchanged.
                if (slider[^1].title.Contains("Rep") && int.TryParse(slider[^1].title.Split(" ")[^1], out int z))
                    bigSlider.Rank = z-1;
                else if (slider[^1].title.Contains("Rank") && int.TryParse(slider[^1].title.Split(" ")[^1], out int y))
                    bigSlider.Rank = y-1;

                bigSlider.Animate = false;
                rankDisplay.Apply(bigSlider);

                if (slider[^1].title.Contains("Rep") && int.TryParse(slider[^1].title.Split(" ")[^1], out int w))
                    bigSlider.Rank = w;
                else if (slider[^1].title.Contains("Rank") && int.TryParse(slider[^1].title.Split(" ")[^1], out int x))
                    bigSlider.Rank = x;
                

                bigSlider.TargetXP = 0;
                bigSlider.AnimateRank = true;
                bigSlider.Animate = true;

                rankUpContainer.schedule.Execute(() => rankDisplay.Apply(bigSlider));
            }
            else
            {
                bigSlider.RankingUp = false;
                Debug.Log("APPLYING FIRST XP TIME AT " + bigSlider);
                bigSlider.TargetXP = 0;

                // Without a rank-up the Rep case subtracts one only when there is more than one
                // step, while the Rank case uses the parsed number as it stands.
                if (slider[^1].title.Contains("Rep") && int.TryParse(slider[^1].title.Split(" ")[^1], out int x) && slider.Count > 1)
                    bigSlider.Rank = x - 1;
                else if (slider[^1].title.Contains("Rank") && int.TryParse(slider[^1].title.Split(" ")[^1], out int y))
                    bigSlider.Rank = y;

                rankDisplay.Apply(bigSlider);
            }
        }

        if (showSources)
        {
            // Each distinct Source string gets one label item, queued with a 2435 ms start; a
            // SourceXP of "0" uses a fixed localisation key instead of the XP text.
            var shownSources = new HashSet<string>();
            if (slider != null)
            foreach (var s in slider)
            {
                if (shownSources.Add(s.Source))
                {
                    animationItems.Add(
                        sourceContainer.schedule.Execute(() => CreateSourceElement(s.Source, s.SourceXP == "0" ? "mm_star_coin_gain_free" : (s.SourceXP+" "+Localization.GetText("Faction Support Exp.")))).StartingIn(2435));
                }
            }
        }

        // Sum of TargetXP across all steps, e.g. 0 and 300 give 300; it is added to totalXpAmount,
        // cast to int, when the queued item runs.
        long summed = slider.Aggregate(0L, (i, a) => a.TargetXP + i);

        rank.text = RankManager.CurrentContext.RankNumber.ToString();
        title.text = Localization.GetText(RankManager.CurrentContext.Title);

        playerName.text = UserData.instance.GetUserData()!=null? UserData.instance.GetUserData().DisplayName :"UserName";

        total.text = "1";
        totalXP.text = "";
        rankRewards.text = "";

        animationItems.Add(total.schedule.Execute(() => total.text = "2"));
        animationItems.Add(totalXP.schedule.Execute(() =>
        {
            totalXpAmount+=(int)summed;
            totalXP.text = totalXpAmount.ToString();
        }));

        // Captured now, before the queued item above adds summed, so it holds the total from
        // before this call.
        var oldTotalXpAmount = totalXpAmount;

        animationItems.Add(rank.schedule.Execute(() => rank.text = RankManager.CurrentContext.RankNumber.ToString()).StartingIn(500));
        animationItems.Add(title.schedule.Execute(() => title.text = Localization.GetText(RankManager.CurrentContext.Title)));

        // These three items go on rankUpContainer's scheduler and are not added to animationItems,
        // so Clear and an instant ShowSequence do not stop them.
        rankUpContainer.schedule.Execute(()=>totalXpAmount = (int)rankRewards.GetTotalValue());
        rankUpContainer.schedule.Execute(()=>GetComponent<RewardController>().AddDuplicateRewards(alreadyGivenRewards));

        // When showSources is set, rankRewards text that does not parse as an int counts as 0.
        rankUpContainer.schedule.Execute(()=>rankRewards.text = showSources ? ((int.TryParse(rankRewards.text, out var parsedRewards) ? parsedRewards : 0) + oldTotalXpAmount).ToString() : "0");

        this.sequence = slider;
        ShowSequence();
    }

    public void ShowSequence()
    {
        ShowSequence(false);
    }

    public void ShowSequence(bool instant)
    {
        // Instant mode pauses and forgets every queued item, so none of their label updates
        // happen.
        if (instant)
        {
            foreach (var item in animationItems)
            {
                item.Pause();
            }
            animationItems.Clear();
        }
        else
        {
            // ExecuteLater replaces any earlier start delay, so each listed item runs about 10 ms
            // after this call.
            animationItems.ForEach(a => a.ExecuteLater(10));
        }
    }

    public void SkipToEndSequence()
    {
        foreach(var item in animationItems)
        {
            // Items still pending are brought forward to 10 ms; paused ones are resumed instead.
            if (item.isActive)
                item.ExecuteLater(10);
            else
                item.Resume();
        }
    }

    public void Recolour()
    {
        var ranksTextColor = ColorManager.Instance.Primary.FullCol;
        // The hex string is built from the primary colour's components; when it does not parse,
        // the primary colour is used as it is.
        if (ColorUtility.TryParseHtmlString("#" + ColorManager.Instance.Primary.FullCol.r + ColorManager.Instance.Primary.FullCol.g + ColorManager.Instance.Primary.FullCol.b, out Color _newCol))
        {
            ranksTextColor = _newCol;
        }
        rank.style.color = new StyleColor(ranksTextColor);

        var ranksTitleTextColor = ColorManager.Instance.Primary.FullCol;
        if (ColorUtility.TryParseHtmlString("#" + ColorManager.Instance.Primary.FullCol.r + ColorManager.Instance.Primary.FullCol.g + ColorManager.Instance.Primary.FullCol.b, out Color _newTitleCol))
        {
            ranksTitleTextColor = _newTitleCol;
        }
        title.style.color = new StyleColor(ranksTitleTextColor);

        total.style.color = new StyleColor(ranksTextColor);
        totalXP.style.color = new StyleColor(ranksTextColor);

        rankRewards.style.color = new StyleColor(ranksTextColor);
    }

    public void Clear()
    {
        if(sourceContainer!=null)
            sourceContainer.Clear();
        foreach (var item in animationItems)
        {
            item.Pause();
        }
        animationItems.Clear();
    }
}
