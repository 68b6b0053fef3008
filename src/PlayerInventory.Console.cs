using System;
using UnityEngine;

/// <summary>
/// The inventory as a component on the player: the local player's, and the one on the app object
/// that holds the shared resources (alloys, biomass).
/// </summary>
public partial class PlayerInventory
{
    /// <summary>
    /// The app object whose inventory holds the shared resources.
    /// </summary>
    public static GameObject pApp;

    public static PlayerInventory LocalPlayerInventory;

    public const string Alloys = "Alloy";
    public const string Biomass = "Biomass";

    public int UnlockedCarryableRank;
    public CloneStar.UI.Quicktime.QuicktimeEvents.Pickables.PickablesQuicktime.Subject SceneState;
    public string EquippedType;

    public void Awake()
    {
        if (pApp == null)
        {
            pApp = gameObject;
        }
        if (LocalPlayerInventory == null)
        {
            LocalPlayerInventory = this;
        }
    }

    public void AddAlloys(int amount) => Add(Alloys, amount);

    public void AddBiomass(SYSALIN.Client.Player.InventoryPair pair) => Add(Biomass, pair.Amount);

    private void Add(string item, int amount)
    {
        Amounts[item] = GetAmount(item) + Math.Min(amount, RemainingSpace(item));
    }

    /// <summary>
    /// Equips an item of this type, or takes it off when one is equipped.
    /// </summary>
    public void EquipUnequipSameType(string type)
    {
        EquippedType = EquippedType == type ? null : type;
    }

    public void UnlockCarryablesToRank(int rank)
    {
        UnlockedCarryableRank = Math.Max(UnlockedCarryableRank, rank);
    }

    /// <summary>
    /// Resets the carryable unlocks to what the scene starts with.
    /// </summary>
    public void InitializeStateForScene(CloneStar.UI.Quicktime.QuicktimeEvents.Pickables.PickablesQuicktime.Subject subject)
    {
        SceneState = subject;
        UnlockedCarryableRank = 0;
    }
}
