/*
 * Holds the session's alloy and biomass totals and keeps them in step across clients.
 * ModifyAlloyCount and ModifyBiomassCount change the local total and send it to all clients by
 * RPC. The master-only Recalculate and SetAmountNoNotification methods lead to the same broadcast.
 * The Notify handlers overwrite each client's total, update the player ship's resource controller,
 * record an amount in GameSessionTracker and show inventory toggles. The bonus helpers add up
 * per-player career and perk bonuses and a value derived from the preserved ship.
 */
using SYSALIN.Space;
using System;
using SYSALIN.Game.Player;
using ExitGames.Client.Photon;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using Player = Photon.Realtime.Player;

public class GameSessionSuppliesManager :  MonoBehaviourPun, IInRoomCallbacks
{
    public static GameSessionSuppliesManager Instance { get; set; }
    /// <summary>
    /// Plain wrapper over _alloyAmount; NotifyAlloyChange writes through it.
    /// </summary>
    public int AlloyAmount
    {
        get
        {
            return _alloyAmount;
        }
        set
        {
            _alloyAmount = value;
        }
    }

    public int BiomassAmount
    {
        get
        {
            return _biomassAmount;
        }
        set
        {
            _biomassAmount = value;
        }
    }

    public int _alloyAmount;
    public int _biomassAmount;
    public int _startingShipAlloyValue;

    public void Awake()
    {
        Instance = this;
    }

    public void Start()
    {

    }

    /// <summary>
    /// Registers for room callbacks while enabled; OnDisable removes the registration.
    /// </summary>
    public void OnEnable()
    {
        PhotonNetwork.AddCallbackTarget(this);
    }

    public void OnDisable()
    {
        PhotonNetwork.RemoveCallbackTarget(this);
    }

    /// <summary>
    /// Adds the combined player alloy bonus locally on any caller. Only the master then broadcasts
    /// the total, with the voice flag true and a null item array.
    /// </summary>
    public void RecalculateAlloy(ResourceChangeAlloy changeCause)
    {
        var message = string.Empty;
        message += _alloyAmount.ToString();
        _alloyAmount += GetTotalPlayerAlloyBonus();
        
        Debug.LogError($"============== {message}  - {_alloyAmount.ToString()}");

        if (PhotonNetwork.IsMasterClient)
            this.photonView.RPC("NotifyAlloyChange", RpcTarget.All, _alloyAmount, true, (byte) changeCause, null);
    }

    public void RecalculateBiomass(ResourceChangeBiomass changeCause)
    {
        _biomassAmount += GetTotalPlayerBiomassBonus();
        
        if (PhotonNetwork.IsMasterClient)
            this.photonView.RPC("NotifyBiomassChange", RpcTarget.All, _biomassAmount, true, (byte)changeCause, null);
    }

    /// <summary>
    /// Starts from the recycled ship value and adds each room player's PlayerCareerOrbitalBonus.
    /// Profiles are looked up by ActorNumber minus 1, so actors 1 and 2 read profiles 0 and 1.
    /// </summary>
    public int GetTotalPlayerAlloyBonus()
    {
        int totalAlloyBonus = GetPlayerShipRecycledAlloyValue();

        var players = PhotonNetwork.PlayerList;

        for(int i = 0; i < players.Length; i++)
        {
            totalAlloyBonus = totalAlloyBonus + SYSALIN.Game.Player.PlayerManager.GetPlayerProfileByActorNumber(players[i].ActorNumber-1).Progression.PlayerCareerOrbitalBonus;
        }
        
        return totalAlloyBonus;
    }

    public int GetPlayerShipRecycledAlloyValue()
    {
        // Read from the Resources asset that PreservedGameSessionData fills when a session is
        // saved.
        var preservedSessionData = Resources.Load<PreservedGameSessionData>("PreservedGameSessionData");

        int previousPlayerShipValue = preservedSessionData.PreservedGameSession.ShipData.GenericData.CostBreakdownValueTotal;

        int currentShipIndex;

        // The ship index is the player count minus one for 1 to 4 players and 0 for any other
        // count; for example, 3 players use ShipsAvailable[2].
        switch (PhotonNetwork.PlayerList.Length)
        {
            case 1:
                currentShipIndex = 0;
                break;
            case 2:
                currentShipIndex =  1;
                break;
            case 3:
                currentShipIndex = 2;
                break;
            case 4:
                currentShipIndex =  3;
                break;
            default:
                currentShipIndex = 0;
                break;
        }

        var quest = FindObjectOfType<SYSALIN.Game.Quests.Quest>();

        if (quest == null)
        {
            Debug.LogException(new NullReferenceException("Cannot find the Quest"));
        }
        
        var questData = (SYSALIN.Game.Scenarios.ScenarioData) quest.QuestDataRef.Item;
        
        // Adds 5% of the preserved ship value per last sector index, truncated to int: a value of
        // 1000 at sector 3 adds (int)(1000 * 3 * 0.05) = 150 to the ship cost.
        return questData.ShipsAvailable[currentShipIndex].ShipRef.Item.Cost + (int)(previousPlayerShipValue*preservedSessionData.PreservedGameSession.PreservedQuest.LastSectorIndex*0.05);
    }

    /// <summary>
    /// Returns 0 outside a room. One player uses the quest's first available ship; 2 to 4 players
    /// use PlayerManager's current ship at index count minus one; any other count uses index 0.
    /// </summary>
    public int GetPlayerShipStartingAlloyValue()
    {
        if (PhotonNetwork.InRoom)
        {
            switch (PhotonNetwork.PlayerList.Length)
            {
                case 1:
                    
                    var quest = FindObjectOfType<SYSALIN.Game.Quests.Quest>();

                    if (quest == null)
                    {
                        Debug.LogException(new NullReferenceException("Cannot find the Quest"));
                    }

                    var questData = (SYSALIN.Game.Scenarios.ScenarioData) quest.QuestDataRef.Item;
                    return questData.ShipsAvailable[0].ShipRef.Item.Cost;
                case 2:
                    return PlayerManager.GetCurrentPlayerShip(1).Item.Cost;
                case 3:
                    return PlayerManager.GetCurrentPlayerShip(2).Item.Cost;
                case 4:
                    return PlayerManager.GetCurrentPlayerShip(3).Item.Cost;
                default:
                    return PlayerManager.GetCurrentPlayerShip(0).Item.Cost;
            }
        }

        return 0;
    }
    
    /// <summary>
    /// Sum of PlayerBiomassBonus over every player in the room.
    /// </summary>
    public int GetTotalPlayerBiomassBonus()
    {
        int totalBiomassBonus = 0;
        
        var players = PhotonNetwork.PlayerList;

        for(int i = 0; i < players.Length; i++)
        {
            totalBiomassBonus = totalBiomassBonus + PlayerBiomassBonus(players[i]);
        }
        
        return totalBiomassBonus;
    }

    /// <summary>
    /// Any caller may run this. The RPC overwrites every client's total, including this one's, with
    /// the caller's total, and voiceNotification is true only for a positive change.
    /// </summary>
    public void ModifyAlloyCount(int alloyAddition, ResourceChangeAlloy resourceChangeAlloy, GUIDUnion itemGuid)
    {
        _alloyAmount += alloyAddition;
        this.photonView.RPC("NotifyAlloyChange", RpcTarget.All, _alloyAmount, alloyAddition > 0, (byte)resourceChangeAlloy, itemGuid.GetAsArray());
    }

    [PunRPC]
    public void NotifyAlloyChange(int newAlloyAmount, bool voiceNotification, byte resourceChangeAlloyID, int[] itemGuidArray)
    {
        // The cause arrives as a byte and is cast back; the item id is rebuilt from the int array
        // sent with it.
        var resourceChangeAlloy = (ResourceChangeAlloy) resourceChangeAlloyID;
        var itemGuid = GUIDUnion.FromArray(itemGuidArray);

        // The received total replaces the local one rather than being added to it.
        AlloyAmount = newAlloyAmount;
        SYSALIN.Space.PlayerControlledShip.Instance?.resourceController.getAlloys.Set(newAlloyAmount);
        
        // Recycle, pickup and ship-destroy causes record the item's BreakdownValue; every other
        // cause records the whole new total.
        switch (resourceChangeAlloy)
        {
            case ResourceChangeAlloy.RecycleItem:
                GameSessionTracker.OnAlloyCollected(itemGuid.GetAsCraftableItemRef().Item.BreakdownValue);
                break;
            case ResourceChangeAlloy.PickupItem:
                GameSessionTracker.OnAlloyCollected(itemGuid.GetAsCraftableItemRef().Item.BreakdownValue);
                break;
            case ResourceChangeAlloy.DestroyShipItem:
                GameSessionTracker.OnAlloyCollected(itemGuid.GetAsCraftableItemRef().Item.BreakdownValue);
                break;
            default:
                GameSessionTracker.OnAlloyCollected(newAlloyAmount);
                break;
        }

        // The switch result is not read afterwards; the switch serves to call a toggle.
        // ItemPurchased and RepairShip show the total against a cost, and every other cause shows
        // the toggle to all.
        var alloyToggleCaller = resourceChangeAlloy switch
        {
            ResourceChangeAlloy.KillEnemy => PlayerInventoryController.Instance.ShowAlloyToggleToAll(),
            ResourceChangeAlloy.RecycleItem => PlayerInventoryController.Instance.ShowAlloyToggleToAll(),
            ResourceChangeAlloy.PickupItem => PlayerInventoryController.Instance.ShowAlloyToggleToAll(),
            ResourceChangeAlloy.DestroyShipItem => PlayerInventoryController.Instance.ShowAlloyToggleToAll(),
            ResourceChangeAlloy.ItemPurchased => PlayerInventoryController.Instance.ShowAlloyToggle(newAlloyAmount,
                itemGuid.GetAsCraftableItemRef().Item.UpgradeAlloyCost),
            ResourceChangeAlloy.RepairShip => PlayerInventoryController.Instance.ShowAlloyToggle(newAlloyAmount,
                ShipStatsManager.Instance.RepairCost),
            _ => PlayerInventoryController.Instance.ShowAlloyToggleToAll()
        };

        // Purchases raise no text event; every other cause sends its name.
        if (resourceChangeAlloy != ResourceChangeAlloy.ItemPurchased)
            ToolClasses.OdinsGarden.OnBiomassAlloyTextEvent(resourceChangeAlloy.ToString());
    }

    public void ModifyBiomassCount(int biomassAddition, ResourceChangeBiomass resourceChangeBiomass, GUIDUnion itemGuid)
    {
        // Same add-then-broadcast pattern as ModifyAlloyCount.
        _biomassAmount += biomassAddition;
        this.photonView.RPC("NotifyBiomassChange", RpcTarget.All, _biomassAmount, biomassAddition > 0, (byte)resourceChangeBiomass, itemGuid.GetAsArray());
    }

    [PunRPC]
    public void NotifyBiomassChange(int newBiomassAmount, bool voiceNotification, byte resourceChangeBiomassID, int[] itemGuidArray)
    {
        var resourceChangeBiomass = (ResourceChangeBiomass)resourceChangeBiomassID;
        var itemGuid = GUIDUnion.FromArray(itemGuidArray);

        BiomassAmount = newBiomassAmount;
        SYSALIN.Space.PlayerControlledShip.Instance?.resourceController.getBiomass.Set(newBiomassAmount);
        
        // Only pickups record the item's BiomassValue; every other cause records the new total.
        switch (resourceChangeBiomass)
        {
            case ResourceChangeBiomass.PickupItem:
                GameSessionTracker.OnBiomassCollected(itemGuid.GetAsBiomassRef().Item.BiomassValue);
                break;
            default:
                GameSessionTracker.OnBiomassCollected(newBiomassAmount);
                break;
        }

        var biomassToggleCaller = resourceChangeBiomass switch
        {
            ResourceChangeBiomass.KillEnemy => PlayerInventoryController.Instance.ShowBiomassToggleToAll(),
            ResourceChangeBiomass.PickupItem => PlayerInventoryController.Instance.ShowBiomassToggleToAll(),
            _ => PlayerInventoryController.Instance.ShowBiomassToggleToAll()
        };

        ToolClasses.OdinsGarden.OnBiomassAlloyTextEvent(resourceChangeBiomass.ToString());
    }

    /// <summary>
    /// Only the master runs this. It calls ModifyAlloyCount locally, which adds the amount and
    /// broadcasts the new total.
    /// </summary>
    public void SetAlloyAmountNoNotification(int alloyAmount, ResourceChangeAlloy changeCause)
    {
        if (PhotonNetwork.IsMasterClient)
            ModifyAlloyCount(alloyAmount, changeCause, GUIDUnion.EMPTY);
    }

    /// <summary>
    /// On the master, adds biomassAmount through ModifyBiomassCount; other clients do nothing here
    /// and receive the total by RPC.
    /// </summary>
    public void SetBiomassAmountNoNotification(int biomassAmount, ResourceChangeBiomass changeCause)
    {
        if (PhotonNetwork.IsMasterClient)
            ModifyBiomassCount(biomassAmount, changeCause, GUIDUnion.EMPTY);
    }

    public void OnPlayerEnteredRoom(Player newPlayer)
    {
    }

    /// <summary>
    /// Reads the MissionMaster perk from the player's selected equipment: BiomassTap_1 gives 2,
    /// BiomassTap_2 gives 4, and any other value gives 0.
    /// </summary>
    public int PlayerBiomassBonus(Player player)
    {
        var bonus = 0;

        switch (ProfileDataExtension.SelectedEquipment(player.GetProfileData()).Perks.MissionMaster)
        {
            case Perks.MissionMaster.BiomassTap_1:
                bonus = 2;
                break;
            case Perks.MissionMaster.BiomassTap_2:
                bonus = 4;
                break;
        }

        return bonus;
    }

    public void OnPlayerLeftRoom(Player otherPlayer)
    {
    }

    public void OnMasterClientSwitched(Player newMasterClient)
    {
    }

    public void OnRoomPropertiesUpdate(Hashtable propertiesThatChanged)
    {

    }

    public void OnPlayerPropertiesUpdate(Player targetPlayer, Hashtable changedProps)
    {

    }
}
