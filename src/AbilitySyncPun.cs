/*
 * Relays network state for every ISyncAbility found under this character. Awake gathers them once,
 * so abilities added to the hierarchy later are not picked up. Each frame and each physics step,
 * the active ones get RemoteUpdate or RemoteFixedUpdate. When Photon serializes the view, each
 * active ability writes or reads its data in list order.
 */
using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;
using Opsive.Shared.Events;
using Opsive.UltimateCharacterController.Character;
using Opsive.UltimateCharacterController.Character.Abilities;
using Opsive.UltimateCharacterController.Character.Abilities.Items;

public class AbilitySyncPun : MonoBehaviourPun, IPunObservable
{
  public CustomCharacterLocomotion uccCharacter;
  public List<ISyncAbility> syncedAbilities;
  public void Awake()
  {
    syncedAbilities = new List<ISyncAbility>(GetComponentsInChildren<ISyncAbility>());
    uccCharacter = GetComponent<CustomCharacterLocomotion>();
  }

  public void Update()
  {
    foreach (var ability in syncedAbilities)
    {
      if (ability == null)
        return;
      if (ability.IsActive) ability.RemoteUpdate();
    }
  }

  public void FixedUpdate()
  {
    foreach (var ability in syncedAbilities)
    {
      if (ability == null)
        return;
      if (ability.IsActive) ability.RemoteFixedUpdate();
    }
  }
  
  /// <summary>
  /// The reading peer must walk the same abilities in the same order with the same active states,
  /// because values are taken from the stream by position.
  /// </summary>
  public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
  {
    foreach (var ability in syncedAbilities)
    {
      if (ability == null)
        return;
      if (ability.IsActive)
      {
        if (stream.IsWriting && ability.ShouldWrite)
        {
          // The generic SerializeVar payload goes first and WriteData second; the read branch
          // below keeps that same order.
          SerializableIPunObservable serializable = ability as SerializableIPunObservable;
          if (serializable != null)
            SerializableIPunObservable.SerializeVar(stream, serializable);
          ability.WriteData(stream);
        }
        else if (stream.IsReading)
        {
          SerializableIPunObservable serializable = ability as SerializableIPunObservable;
          if (serializable != null)
            SerializableIPunObservable.DeserializeVar(stream, serializable);
          ability.ReadData(stream);
        }
      }
    }
  }
}
