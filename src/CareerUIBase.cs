using System.Collections;
using System.Collections.Generic;
using ResourceAssets;
using UI.Core;
using UnityEngine;
using UnityEngine.UIElements;

/// <summary>
/// Base for a screen that lists career tasks from an asset container, keeping one entry per task
/// def and refreshing its progress, state and rewards.
/// </summary>
public abstract class CareerUIBase<Container, CareerTask, DefType, EntryType> : MonoBehaviour, IActivateUpdate
    where Container : ResourceAssetContainerBase
    where CareerTask : ScriptableObject, ISelfReferencingResourceAsset
    where DefType : ResourceAssetDef<CareerTask>
    where EntryType : CareerEntryBase
{
    [SerializeField]
    public VisualTreeAsset EntryPrefab; // payload to clone for new entries
    public ResourceAssetContainer<Container, CareerTask, DefType> AssetContainer; // source of tasks
    public string RootName = "Root"; // Root container in UI data
    public UIDocument Doc; // Generated UIDoc
    public VisualElement Root; // UI root
    public VisualElement EntryContainer; // Parent container to add entries to
    public readonly Dictionary<DefType, EntryType> Entries = new(); // Entries that have been instantiated.

    public abstract bool ShouldShowTask(DefType taskDef); // Return true if this tasdef should be shown
    public abstract EntryType InstantiateNewEntry(); // Create a new info class from EntryPrefab
    public abstract bool TryGetContextInfo(DefType taskDef, out IResourceAssetContextInfo info); //Return the context info that should be provided for a given def.
    public abstract int GetProgress(DefType taskDef); // get the number of complete instances for a task
    public abstract int GetCompletionRequirement(CareerTask task); //get th enumber of instances required for a completed task
    public abstract List<IPresentableResourceAsset> GetRewardPresentables(CareerTask task); //Get the rewards for this task
    public abstract bool IsCompleted(DefType taskDef); //return true if completed
    public abstract bool IsClaimed(DefType taskDef); //return true if the rewards have been claimed
    
    
    #region Core

    // Perform core setup functions
    public IEnumerator Start()
    {
        // Waiting one frame lets the UIDocument build its root element before Init queries it.
        yield return null; // ensure panel has finished activating.
        Init();
        UpdateAllEntries();
    }

    // Setup core references.
    public virtual void Init()
    {
        Root = Doc.rootVisualElement;
        // EntryContainer stays null if no element carries RootName, and CreateEntry would then
        // fail when adding entries.
        EntryContainer = Root.Q(RootName);
    }

    // Instantiate an entry if necessary.
    public EntryType CreateEntry(DefType def)
    {
        // Entries are cached per def, so repeated updates reuse the same visual element and the
        // claim callback is only hooked once.
        if (Entries.TryGetValue(def, out var result))
            return result;
        result = InstantiateNewEntry();
        Entries.Add(def, result);
        EntryContainer.Add(result.Root);
        result.ClaimButton.clicked += () => Claim(def);
        result.Root.focusable = true;
        // Assumes the cloned entry holds a FocusOverrideVE; Q returns null otherwise and this line
        // throws.
        result.Root.Q<FocusOverrideVE>().Condition = result.FocusOverrideCondition;
        return result;
    }

    #endregion

    #region Lifecycle

    // Activate the UI. 
    public void Activate() => gameObject.SetActive(true);

    // Deactivate the UI. 
    public void Deactivate() => gameObject.SetActive(false);

    // Update Entries, adding new ones as needed.
    public virtual void UpdateAllEntries()
    {
        // Tasks that fail ShouldShowTask get no entry, but an entry made earlier is not removed
        // here.
        foreach (var def in AssetContainer.Assets)
            if (ShouldShowTask(def))
                UpdateEntry(def);
        
        EntryContainer.SetFocusOverride();
    }

    //Update an entry. so this will: Update label text, set state, etc.
    public virtual void UpdateEntry(DefType def)
    {
        var entry = CreateEntry(def);

        // Progress is read twice, here and for the bar width, so both come from the same getters.
        entry.ProgressLabel.text = $"{GetProgress(def)} / {GetCompletionRequirement(def.Asset)}";
        // Claimed is only reachable when the task is also completed; an uncompleted but claimed
        // task shows as Uncompleted.
        entry.SetState( IsCompleted(def) ? IsClaimed(def) ? TaskVisualState.Claimed : TaskVisualState.Completed : TaskVisualState.Uncompleted );
    
        // Percent of the requirement, e.g. 3 of 4 gives 75%. Progress past the requirement gives
        // over 100%, and a requirement of zero divides by zero.
        entry.BarFill.style.width = new Length( 100f * (float)GetProgress(def) / GetCompletionRequirement(def.Asset), LengthUnit.Percent ); // set progress bar percent
        
        // Rewards are rebuilt on every update so the list never doubles up.
        entry.Rewards.Clear(); // clear rewards
        foreach (var presentable in GetRewardPresentables(def.Asset))
            entry.AddReward(presentable);
    }

//Claim for a specific def
    public virtual void Claim(DefType def)
    {
        // Clicks on an uncompleted task do nothing; otherwise only the entry is refreshed here.
        if (!IsCompleted(def))
            return;
        
        UpdateEntry(def);
    }

#endregion
}
