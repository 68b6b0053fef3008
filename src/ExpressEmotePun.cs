/*
 * Mirrors emotes over Photon. The owning client forwards each emote its ExpressEmote ability
 * starts to the other clients, who replay it locally. The ability's emote state is rebuilt on both
 * enable and disable.
 */
using System;
using Photon.Pun;
using Sirenix.Serialization;
using UnityEngine;
using Opsive.UltimateCharacterController.Character;
using Opsive.UltimateCharacterController.Traits;
using Opsive.UltimateCharacterController.Utility;
using Random = UnityEngine.Random;

public class ExpressEmotePun : MonoBehaviourPun
{
  public CustomCharacterLocomotion locomotion;
  public ExpressEmote ability;


  public void Awake()
  {
    locomotion = GetComponent<CustomCharacterLocomotion>();
    // Only the owner registers, so remote copies never re-broadcast the emotes they replay.
    if (photonView.IsMine)
    {
      ability.RegisterForAbilityStarted(OnPlayEmote);
    }
  }

  public void OnEnable()
  {
    ability.Awake();
    ability.EmoteIndex = new IndexCounter(0, 7, true);
    ability.Emotes = new IIndexedGUIDUnion[6];
  }

  public void OnDisable()
  {
    if (ability == null)
    {
      return;
    }
    ability.Awake();
    ability.EmoteIndex = new IndexCounter(0, 7, true);
    ability.Emotes = new IIndexedGUIDUnion[6];
  }

  public void OnPlayEmote(Emote emote, int index)
  {
    photonView.RPC(nameof(PlayEmote), RpcTarget.Others, new GUIDUnion(emote), index);
  }

  [PunRPC]
  public void PlayEmote(GUIDUnion guid, int index)
  {
    // When the GUID does not resolve, the index into the local Emotes slots is used instead; with
    // six slots, index 6 or -1 is ignored.
    if (!guid.Get(out Emote emote))
    {
      if (index < 0 || index >= ability.Emotes.Length)
      {
        return;
      }
      emote = ability.Emotes[index].Get<Emote>();
    }

    ability.StartEmote(emote, true);
  }
}
