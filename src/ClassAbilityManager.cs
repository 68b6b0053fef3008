/*
 * At Start, only on the locally owned character or on one with no PhotonView, this adds a
 * PlayerSanityChecks component that shares this locomotion and binds the class ability key.
 */
using SYSALIN.Client.Player;
using Opsive.UltimateCharacterController.Character;
using Photon.Pun;
using UnityEngine;

public partial class ClassAbilityManager : MonoBehaviour
{
  [SerializeField]
  public CustomCharacterLocomotion locomotion;

  public void Start()
  {
    PhotonView photonView = GetComponent<PhotonView>();
    if (photonView == null || photonView.IsMine)
    {
      gameObject.AddComponent<PlayerSanityChecks>().locomotion = locomotion;
      BindClassAbilityKey();
    }
  }
}
