/*
 * Swaps in a do-nothing CreateContextInfoGO, so this build box variant builds no context info
 * object through that override.
 */
using Client.Ship.Actor;
using SYSALIN.Client.Ship.Interactions;
using SYSALIN.Game;
using SYSALIN.Game.Player;
using SYSALIN.Network;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Modules;
using Gameplay.CompositeWeapons;
using JetBrains.Annotations;
using Photon.Pun;
using Photon.Pun.UtilityScripts;
using UI;
using UnityEngine;
using UnityEngine.Android;
using UnityEngine.EventSystems;

public class CompositeWeaponBuildBoxActor : BuildBoxActor
{
    public override void CreateContextInfoGO()
    {
        return;
    }
}
