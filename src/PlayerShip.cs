/*
 * A ship component that holds its moving platforms and gravity zone objects. On Start it raises
 * the INSTANTIATE_PLAYER_SHIP Photon event and passes itself.
 */
using System;
using Cinemachine;
using FMODUnity;
using Gameplay.CompositeWeapons;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.VFX;
using Random = UnityEngine.Random;
using SYSALIN.Game;
using ResourceAssets;
using SYSALIN.Input;
using SYSALIN.Ship.Modules;
using SYSALIN.Space;
using Gameplay.SpacePlatforms;
using Opsive.UltimateCharacterController.Camera;

public partial class PlayerShip : MonoBehaviour
{
    public GameObject MovingPlatforms;
    public GameObject GravityZone;

    public void Start()
    {
        // Unity runs Start once, before this component's first update, so listeners get the ship
        // only after it is active in the scene.
        PhotonEvents.INSTANTIATE_PLAYER_SHIP.Invoke(this);
    }
}
