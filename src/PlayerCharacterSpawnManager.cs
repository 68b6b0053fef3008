/*
 * Gives the Photon spawn manager the one assigned character prefab for every joining player,
 * whoever that player is.
 */
using Photon.Realtime;
using UnityEngine;
using Photon.Pun;
using Opsive.UltimateCharacterController.AddOns.Multiplayer.PhotonPun.Game;
using Photon.Pun.UtilityScripts;

public class PlayerCharacterSpawnManager : SpawnManagerBase
{
    public GameObject PlayerCharacter;

    public override GameObject GetCharacterPrefab(Player newPlayer)
    {
        return PlayerCharacter;
    }
}
