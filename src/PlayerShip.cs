using System;
using SYSALIN.Audio;
using SYSALIN.Data;
using Cinemachine;
using FMODUnity;
using Gameplay.CompositeWeapons;
using Photon.Pun;
using Photon.Realtime;
using SYSALIN.Player;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.VFX;
using Random = UnityEngine.Random;
using SYSALIN.DataTable;
using SYSALIN.Game;
using ResourceAssets;
using SYSALIN.Input;
using Code.Client.Cosmetics;
using SYSALIN.Client.Cosmetics;
using SYSALIN.Ship.Doors;
using SYSALIN.Ship.Modules;
using SYSALIN.Ship.Pirates;
using SYSALIN.Ship.Ships.AI;
using SYSALIN.Ship.Ships.Systems;
using SYSALIN.Ship.Ships.Weapons;
using SYSALIN.Ship.Weapons;
using SYSALIN.Space;
using Code.Network.Abilities.Ship;
using Gameplay.Audio;
using Gameplay.Quests.ProceduralSections;
using Gameplay.SpacePlatforms;
using Opsive.UltimateCharacterController.Camera;

/// <summary>
/// Holds the moving platforms and gravity zone objects of a ship.
/// </summary>
public class PlayerShip : MonoBehaviour
{
    /// <summary>
    /// These are set in the inspector.
    /// </summary>
    public GameObject MovingPlatforms;
    public GameObject GravityZone;
}
