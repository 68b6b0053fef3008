/*
 * Holds the element references for one career task entry. It turns a task state into the index
 * shown by its state element and adds a reward box to the Rewards container for each reward
 * presentable.
 */
using ResourceAssets;
using UI.Core;
using UnityEngine.UIElements;

public class CareerEntryBase
{
    public const string ACHIEVEMENT_STATE = "achievement-entry-state",
                        ACHIEVEMENT_REWARD = "achievement-entry-reward",
                        ACHIEVEMENT_REWARD_BORDER = "achievement-entry-rewardborder";
    
    public VisualElement Root, Info, Icon, BarFill, Rewards, StatusIcon;
    public Label NameLabel, DescriptionLabel, ProgressLabel;
    public Button ClaimButton;

    public StateVE             _state;
    public FocusOverrideVE    _focusOverride;

    public void AddReward(IPresentableResourceAsset presentable) => 
        Rewards.Add( new PurchasableItemBox(presentable as CraftableItem) );
    public void SetState(TaskVisualState state) => _state.SetState((int)state);
    /// <summary>
    /// Only completed or uncompleted entries meet the focus override condition; a claimed entry, or
    /// any other index cast to the enum, returns false.
    /// </summary>
    public bool FocusOverrideCondition() => (TaskVisualState)_state.StateIndex is TaskVisualState.Completed or TaskVisualState.Uncompleted;
}
