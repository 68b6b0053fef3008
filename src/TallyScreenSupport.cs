using System;
using System.Collections.Generic;
using Gameplay.Quests;
using Photon.Pun;
using Photon.Realtime;
using SYSALIN.Profile;
using SYSALIN.Rewards;
using UI.Rewards;
using UnityEngine;
using UnityEngine.UIElements;

public partial class TallyAudio
{
    /// <summary>
    /// Whether the session played a survivor quest.
    /// </summary>
    public bool IsSurvivorMode => SessionManager.Instance.Sector.GetAssignedQuest()?.QuestType == QuestType.Survivor;

    /// <summary>
    /// The sound of a completed objective appearing (the count of those shown before it).
    /// </summary>
    public void CompletedObjective(int shownBefore)
    {
        AudioSystem.PlayAtPoint(CompletedObjectiveAppear);
    }

    /// <summary>
    /// The player asked to finish the tally: the scene's tally menu finishes it.
    /// </summary>
    public void RequestedFinishCurrentActivity()
    {
        UnityEngine.Object.FindObjectOfType<SYSALIN.Client.UI.Tally.TallyMenu>()?.OnFinishClicked();
    }
}

/// <summary>
/// A popup with a title and a description, shown as the menus' message popup.
/// </summary>
public class InformationPopup
{
    public string Title;
    public string Description;

    public void Show(string title, string description)
    {
        Title = title;
        Description = description;
        MenuScreenController.Instance?.ShowMessagePopup(title, description);
    }
}

public partial class TribeSessionManager
{
    /// <summary>
    /// Gives the local player experience.
    /// </summary>
    public XPController XPController { get; } = new XPController();

    /// <summary>
    /// The experience the run earned, as its tally summed it.
    /// </summary>
    public int RunExpTotal;
}

/// <summary>
/// Adds experience to the local player's profile.
/// </summary>
public class XPController
{
    public bool AddCustomXP(int amount)
    {
        return PlayerProfile.Instance != null && PlayerProfile.PlayerData.AddXp(amount);
    }
}

/// <summary>
/// Which client holds the network authority over an object.
/// </summary>
public static class MasterManager
{
    /// <summary>
    /// The master client holds it over scene objects; an object with a view belongs to its owner.
    /// </summary>
    public static bool IsNetworkAuthority(GameObject target)
    {
        PhotonView view = target != null ? target.GetComponent<PhotonView>() : null;
        return view != null ? view.IsMine : PhotonNetwork.IsMasterClient;
    }
}

namespace UI.Rewards
{
    /// <summary>
    /// The belt the tally moves its rewards to: one reward element a reward.
    /// </summary>
    public class RewardBeltVE : VisualElement
    {
        public new class UxmlFactory : UxmlFactory<RewardBeltVE, UxmlTraits> { }

        public readonly List<RewardModel> items = new List<RewardModel>();

        public void AddItem(RewardModel reward)
        {
            items.Add(reward);
            Add(RewardVE.Create(reward));
        }
    }

    public partial class RewardVE
    {
        /// <summary>
        /// Gives the element these classes, keeping only the reward's own.
        /// </summary>
        public void SetAllRootClasses(params string[] classNames)
        {
            ClearClassList();
            AddToClassList(REWARD_STYLE);
            foreach (string className in classNames)
                AddToClassList(className);
        }
    }
}
