/*
 * A module that a player takes over through a TakeoverChair. Taking over and freeing each come in
 * a local and a global form, which makes four calls in all.
 */
using Cinemachine;
using SYSALIN.Input;
using Opsive.Shared.Game;
using Opsive.UltimateCharacterController.Character;
using Opsive.UltimateCharacterController.Character.Abilities;
using Opsive.UltimateCharacterController.Character.Abilities.Items;
using Opsive.UltimateCharacterController.Utility;
using UnityEngine;
using UnityEngine.Events;
using SYSALIN.Ship.Modules;
using SYSALIN.Space;
using Photon.Pun;
using Opsive.UltimateCharacterController.Game;
using SYSALIN.Game;
using ResourceAssets;
using SYSALIN.Client;
using Cinemachine.Utility;
using Opsive.UltimateCharacterController.Traits;
using FMODUnity;
using UnityEngine.Serialization;

public interface ITakeoverModule
{
    /// <summary>
    /// The chair the takeover goes through.
    /// </summary>
    public TakeoverChair TakeoverChair { get; }
    public void PlayerTakeoverLocal();
    public void PlayerFreeLocal();

    /// <summary>
    /// The global pair mirrors the local pair's two calls.
    /// </summary>
    public void PlayerTakeoverGlobal();
    public void PlayerFreeGlobal();

}
