using Opsive.Shared.Game;
using Opsive.UltimateCharacterController.AddOns.Multiplayer.PhotonPun;
using Opsive.UltimateCharacterController.AddOns.Multiplayer.PhotonPun.Character;
using Opsive.UltimateCharacterController.Character;
using Opsive.UltimateCharacterController.Character.Abilities;
using Opsive.UltimateCharacterController.Utility;
using Photon.Pun;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Adds per-frame recording and a FixedUpdate pass over active abilities on top of the PUN
/// transform monitor.
/// </summary>
public partial class CustomPunCharacterTransformMonitor : PunCharacterTransformMonitor
{
    public List<Ability> fixedUpdatedAbilities;

    public override void Awake()
    {
        base.Awake();

        fixedUpdatedAbilities = new List<Ability>();
    }

    /// <summary>
    /// Calls FixedUpdate on the abilities that the last Update recording found active.
    /// </summary>
    public void FixedUpdate()
    {
        if (fixedUpdatedAbilities == null)
            return;
        
        for (int i = 0; i < fixedUpdatedAbilities.Count; i++)
        {
            fixedUpdatedAbilities[i].FixedUpdate();
        }
    }

    public override void Update()
    {
        // The look direction is aimed at a point 3 units along the look source's forward vector,
        // ignoring triggers and the SoundBlock layer.
        Record(m_Transform.position, m_Transform.rotation, m_CharacterLocomotion.TimeScale, m_CharacterLocomotion.LookSource.LookDirection(m_CharacterLocomotion.LookSource.Object.transform.position + m_CharacterLocomotion.LookSource.Object.transform.forward * 3f, true, ~LayerManager.SoundBlock, true, true, false, QueryTriggerInteraction.Ignore), () => {
            var abilities = m_Character.GetAbilities();
            if (abilities == null || abilities.Length == 0) {
                return null;
            }
            // The list is rebuilt on every recording, so it only holds abilities that are active
            // this frame.
            fixedUpdatedAbilities = new List<Ability>();
            // The list filled here matches the one serialized below, except that this one includes
            // inactive abilities as well.
            var activeAbilityList = ObjectPool.Get<List<object>>();
            List<object> extendedActiveDataList = null;
            for (int i = 0; i < abilities.Length; ++i) {
                if (!abilities[i].Enabled) {
                    continue;
                }

                // The Pun character has indexes for the character. Only the abilities that have the same index should be serialized.
                if (!ContainsAbilityIndex(abilities[i].Index)) {
                    continue;
                }

                activeAbilityList.Add(GetAbilityIndex(abilities[i].Index));

                // An ability with a transform monitor sends the monitor's record instead of its
                // own data and is never added to the fixed-update list.
                if (m_AbilityTransformMonitors.TryGetValue(abilities[i].Index, out var abilityTransformMonitor)) {
                    if (extendedActiveDataList == null) { extendedActiveDataList = new System.Collections.Generic.List<object>(); }
                    while (extendedActiveDataList.Count < activeAbilityList.Count - 1) { extendedActiveDataList.Add(null); }
                    extendedActiveDataList.Add(abilityTransformMonitor.Record());
                    continue;
                }
                if (abilities[i] is IPunObject) {
                    if (extendedActiveDataList == null) { extendedActiveDataList = new System.Collections.Generic.List<object>(); }
                    while (extendedActiveDataList.Count < activeAbilityList.Count - 1) { extendedActiveDataList.Add(null); }
                    extendedActiveDataList.Add(((IPunObject)abilities[i]).GetExtendedData());
                }

                if(abilities[i].State)
                    fixedUpdatedAbilities.Add(abilities[i]);
            }
            // With no extended data the result is null and only the transform gets recorded.
            if (extendedActiveDataList == null) {
                // Nothing wants to send extended data so no extra information has to be sent.
                ObjectPool.Return(activeAbilityList);
                return null;
            }

            var abilityData = new object[2];
            abilityData[0] = new List<object>(activeAbilityList);
            abilityData[1] = extendedActiveDataList.ToArray();
            // abilityData holds its own copy of the list, so the pooled list can go back to the pool.
            ObjectPool.Return(activeAbilityList);
            return abilityData;
        });
    }

    /// <summary>
    /// Write and read order must match exactly: position, rotation, time scale, look direction,
    /// then the ability payload.
    /// </summary>
    public override void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info) {
        if (stream.IsWriting) {
            stream.SendNext(m_Transform.position);
            stream.SendNext(m_Transform.rotation);
            stream.SendNext(m_CharacterLocomotion.TimeScale);
            stream.SendNext(m_CharacterLocomotion.LookSource.LookDirection(m_CharacterLocomotion.LookSource.Object.transform.position +
                                                                           m_CharacterLocomotion.LookSource.Object.transform.forward * 3f, true, ~LayerManager.SoundBlock, true, false, false,
                QueryTriggerInteraction.Ignore));

            // The current state of the ability could have a custom start data even though the ability isn't currently active. CharacterIK is one example of the ability
            // contining to run after it has activated.
            var activeAbilityList = ObjectPool.Get<List<object>>();
            List<object> extendedActiveDataList = null;
            var abilities = m_Character.GetAbilities();
            for (int i = 0; i < abilities.Length; ++i) {
                // DirectControl abilities are sent even when inactive, because they can carry
                // state without being active.
                if (!abilities[i].Enabled || (!abilities[i].IsActive && abilities[i].StartType != Ability.AbilityStartType.DirectControl)) {
                    continue;
                }

                // The Pun character has indexes for the character. Only the abilities that have the same index should be serialized.
                if (!ContainsAbilityIndex(abilities[i].Index)) {
                    continue;
                }

                activeAbilityList.Add(GetAbilityIndex(abilities[i].Index));

                if (m_AbilityTransformMonitors.TryGetValue(abilities[i].Index, out var abilityTransformMonitor)) {
                    if (extendedActiveDataList == null) { extendedActiveDataList = new System.Collections.Generic.List<object>(); }
                    while (extendedActiveDataList.Count < activeAbilityList.Count - 1) { extendedActiveDataList.Add(null); }
                    extendedActiveDataList.Add(abilityTransformMonitor.Record());
                    continue;
                }
                if (abilities[i] is IPunObject) {
                    if (extendedActiveDataList == null) { extendedActiveDataList = new System.Collections.Generic.List<object>(); }
                    while (extendedActiveDataList.Count < activeAbilityList.Count - 1) { extendedActiveDataList.Add(null); }
                    extendedActiveDataList.Add(((IPunObject)abilities[i]).GetExtendedData());
                }
            }
            if (extendedActiveDataList == null) {
                // Nothing wants to send extended data so no extra information has to be sent.
                stream.SendNext(activeAbilityList);
                ObjectPool.Return(activeAbilityList);
            } else {
                stream.SendNext(new object[] { activeAbilityList, extendedActiveDataList.ToArray() });
                ObjectPool.Return(activeAbilityList);
            }
        } else {
            m_NetworkPosition = (Vector3)stream.ReceiveNext();
            m_NetworkRotation = (Quaternion)stream.ReceiveNext();

            m_CharacterLocomotion.TimeScale = (float)stream.ReceiveNext();
            m_CharacterLocomotion.LookSource.LookPosition((Vector3)stream.ReceiveNext());

            // The indexes may not be in the specified order when they are received.
            var receivedData = stream.ReceiveNext();
            // Accepts either a bare list or an object array holding the list and the extended
            // data.
            var activeAbilities = receivedData as List<object> ?? ((object[])receivedData)[0] as List<object>;
            if (activeAbilities == null) {
                Debug.LogError($"Error: The received position data is not in the correct format type - got {receivedData.GetType()}, expecting List<object> or a object array.");
                return;
            }

            object[] extendedActiveData = null;
            if (receivedData is object[] receivedConvertedData) {
                extendedActiveData = receivedConvertedData[1] as object[];
                if (extendedActiveData == null) {
                    Debug.LogError($"Error: The received position data is not an object array - got {receivedConvertedData[1].GetType()}.");
                    return;
                }
            }

            // An ability could be previously active but not active in the latest position. The active abilities need to be deactivated.
            var abilities = m_Character.GetAbilities();
            for (int i = 0; i < abilities.Length; ++i) {
                // An ability that is running locally but not in the active list is stopped before the
                // received ones are started.
                if (ContainsAbilityIndex(abilities[i].Index) && !activeAbilities.Contains(GetAbilityIndex(abilities[i].Index)) &&
                    (abilities[i].IsActive || (abilities[i].StartType == Ability.AbilityStartType.DirectControl && abilities[i].State))) {
                    m_CharacterLocomotion.TryStopAbility(abilities[i], true);
                }
            }
            for (int i = 0; i < activeAbilities.Count; ++i) {
                // The ability will be null if it doesn't exist or isn't a PunObject.
                var ability = GetAbility((int)activeAbilities[i]);

                // The ability will be null if it doesn't exist or isn't a PunObject.
                if (ability == null) {
                    continue;
                }

                // Extended data is matched by position, so the sender must add an entry for every
                // listed ability that has data.
                if (extendedActiveData != null && i < extendedActiveData.Length && extendedActiveData[i] != null) {
                    // IPunObject takes priority over a transform monitor when an ability has both.
                    if (ability is IPunObject) {
                        ((IPunObject)ability).ReceiveExtendedData(extendedActiveData[i]);
                    } else if (m_AbilityTransformMonitors.TryGetValue(ability.Index, out var abilityTransformMonitor)) {
                        abilityTransformMonitor.ReceiveExtendedData(extendedActiveData[i]);
                    }
                }

                // 'extendedActiveData' will be null if the ability isn't active and the CharacterDirectControl StartType is false.
                if (!m_CharacterLocomotion.TryStartAbility(ability, m_CharacterLocomotion.EnableActiveStartAbility && ability.StartType == Ability.AbilityStartType.DirectControl, true)) {
                    continue;
                }
            }
        }
    }
}
