/*
 * Extends the Photon PUN character so that abilities implementing IPunObject carry extra start
 * data across the network. When a player joins, the owner packs the extended start data of its
 * enabled IPunObject abilities into one room-cached event sent only to that player. On the
 * receiving side, the two RPCs map a network ability index through AbilityIndexes back to a local
 * ability, hand it the data and try to start it. OnAbilityActive broadcasts each local activation
 * change to the other clients.
 */
using Opsive.Shared.Game;
using Opsive.Shared.Inventory;
using Opsive.UltimateCharacterController.AddOns.Multiplayer.PhotonPun;
using Opsive.UltimateCharacterController.AddOns.Multiplayer.PhotonPun.Character;
using Opsive.UltimateCharacterController.Character;
using Opsive.UltimateCharacterController.Character.Abilities;
using Opsive.UltimateCharacterController.Inventory;
using Opsive.UltimateCharacterController.Inventory.Items;
using Photon.Pun;
using UnityEngine;

public class CustomPunCharacter : PunCharacter
{
    public override void OnPlayerEnteredRoom(Photon.Realtime.Player player, GameObject character)
    {
        base.OnPlayerEnteredRoom(player, character);

        // Send any extended abilities.
        var abilities = m_Character.GetAbilities();
        // Nothing is sent when the character has no abilities. activeAbilityList is taken from the
        // shared ObjectPool and handed back at the end of this block, after the event is raised.
        if (abilities != null && abilities.Length > 0) {
            var activeAbilityList = ObjectPool.Get<System.Collections.Generic.List<object>>();
            System.Collections.Generic.List<object> extendedStartDataList = null;
            for (int i = 0; i < abilities.Length; ++i) {
                // Disabled abilities and abilities not implementing IPunObject are skipped, and so
                // are abilities whose extended start data is null.
                if (!abilities[i].Enabled || !(abilities[i] is IPunObject punObject)) {
                    continue;
                }
                var extendedStartData = punObject.GetExtendedStartData();
                if (extendedStartData == null) {
                    continue;
                }
                if (extendedStartDataList == null) { extendedStartDataList = new System.Collections.Generic.List<object>(); }
                extendedStartDataList.Add(extendedStartData);
                // The stored index is the ability's position in GetAbilities(), which keeps the
                // two lists parallel. For example, if abilities 0 and 2 qualify, the lists are [0,
                // 2] and [data0, data2].
                activeAbilityList.Add(i);
            }
            if (extendedStartDataList != null) {
                // Raised only when at least one ability produced data. The payload is the view ID,
                // the index list and the data array, sent reliably, cached in the room and
                // targeted at the joining actor alone.
                PhotonNetwork.RaiseEvent(ExtendedStartAbilityEventCode, new object[] { m_PhotonView.ViewID, activeAbilityList, extendedStartDataList.ToArray() }, new Photon.Realtime.RaiseEventOptions() { CachingOption = Photon.Realtime.EventCaching.AddToRoomCache, TargetActors = new int[] { player.ActorNumber } }, ExitGames.Client.Photon.SendOptions.SendReliable);
            }

            ObjectPool.Return(activeAbilityList);
        }
    }

    [PunRPC]
    public void ExtendedStartAbilityRPC(int abilityIndex, object[] startData, object[] extendedStartData)
    {
        // abilityIndex is a position in AbilityIndexes, not a raw ability index. Out-of-range,
        // missing or non-IPunObject abilities are logged and ignored.
        if (abilityIndex < 0 || abilityIndex >= AbilityIndexes.Length) {
            Debug.LogError($"Error: The abilityIndex of {abilityIndex} is out of bounds.");
            return;
        }
        var ability = m_Character.GetAbility(AbilityIndexes[abilityIndex]);
        if (ability == null) {
            Debug.LogError($"Error: The ability with index {abilityIndex} is null.");
            return;
        }
        if (!(ability is IPunObject punObject)) {
            Debug.LogError($"Error: The ability with index {abilityIndex} and name {ability.GetType()} doesn't support IPunObject.");
            return;
        }
        // The extended data is applied before any start attempt, so it is received even when
        // neither branch below starts the ability.
        punObject.ExtendedStartReceive(extendedStartData);

        if(ability is EquipUnequipItem)
        {
            // startData[0] must hold the slot ID as an int. If the inventory can't be cast or the
            // slot holds no item, the ability is not started.
            int slotID = (int)startData[0];

            if (m_Character.TryGetInventoryBase(out var invBase) && invBase.TryCastInvBase(out var PlayerInv))
            {
                if (PlayerInv.playerCore.inventory.items.TryGetValue(slotID, out var i))
                {
                    var itemInfo = PlayerInv.playerCore.inventory.ItemSet.ItemInfo(i);

                    // The animator is evaluated with zero delta time, then the start type and
                    // explicit modifier index are set before TryStartAbility.
                    m_Animator.Update(0);
                    ability.StartType = EquipUnequipItem.AbilityStartType.ExplicitIndex;
                    var eui = (EquipUnequipItem)ability;
                    eui.ExplicitModifierIndex = itemInfo.IndexOfModifier(eui.ItemIdentifierTypeModifier.GetType());

                    m_CharacterLocomotion.TryStartAbility(ability, false, true);
                }
            }
        }
        else if(ability is UseItem)
        {
            // startData[1] must hold the ItemActionStyle that becomes the explicit style.
            var style = (UseItem.ItemActionStyle)startData[1];
            ability.StartType = UseItem.AbilityStartType.ExplicitIndex;
            ((UseItem)ability).ExplicitStyle = style;

            m_CharacterLocomotion.TryStartAbility(ability, false, true);
        }
        // Runs for every ability that passed the checks above, whether or not it was started.
        PlayerCharacterLocomotionHandler.CheckSnapAfterActive();
    }

    public override void OnAbilityActive(Ability ability, bool active)
    {
        // Only the owning client broadcasts activation changes.
        if (!IsMine) {
            return;
        }

        // Send the event to the remote clients.
        int abilityIndex = -1;
        // A linear search maps ability.Index to its position in AbilityIndexes; if the index is
        // absent, -1 is sent.
        for (int i = 0; i < AbilityIndexes.Length; ++i) {
            if (AbilityIndexes[i] == ability.Index) {
                abilityIndex = i;
                break;
            }
        }
        // Ability data goes in the fourth slot only when OnAbilityActiveCanSendData returns true;
        // otherwise that slot is null.
        PhotonNetwork.RaiseEvent(OnAbilityActiveEventCode,
            new object[] { m_PhotonView.ViewID, abilityIndex, active, ability.OnAbilityActiveCanSendData() ? ability.OnAbilityActiveGetData() : null },
            new Photon.Realtime.RaiseEventOptions() { Receivers = Photon.Realtime.ReceiverGroup.Others, CachingOption = Photon.Realtime.EventCaching.AddToRoomCache },
            ExitGames.Client.Photon.SendOptions.SendReliable);
    }

    [PunRPC]
    public void OnExtendedStartAbilityActiveRPC(int abilityIndex, bool active, object[] extendedStartData)
    {
        // Same validation as ExtendedStartAbilityRPC. Any IPunObject ability is then started with
        // no type-specific parameters.
        if (abilityIndex < 0 || abilityIndex >= AbilityIndexes.Length) {
            Debug.LogError($"Error: The abilityIndex of {abilityIndex} is out of bounds.");
            return;
        }
        var ability = m_Character.GetAbility(AbilityIndexes[abilityIndex]);
        if (ability == null) {
            Debug.LogError($"Error: The ability with index {abilityIndex} is null.");
            return;
        }
        if (!(ability is IPunObject punObject)) {
            Debug.LogError($"Error: The ability with index {abilityIndex} and name {ability.GetType()} doesn't support IPunObject.");
            return;
        }
        punObject.ExtendedStartReceive(extendedStartData);
        m_CharacterLocomotion.TryStartAbility(ability, false, true);
    }
}
