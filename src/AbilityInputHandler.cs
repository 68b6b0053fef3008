/*
 * Declares the ability input actions (four directions, primary and exit) and the three phases of
 * an input press: down, up and hold.
 */
using UnityEngine;
using Opsive.UltimateCharacterController.Character.Abilities;
using FMODUnity;
using FMOD.Studio;
using Opsive.UltimateCharacterController.Items.Actions.Impact;
using Opsive.UltimateCharacterController.Items.Actions;
using SYSALIN.Game.Player;
using Gameplay.SpacePlatforms;
using SYSALIN.Ship;

public enum AbilityInputAction
{
    Up,
    Right,
    Down,
    Left,
    Primary,
    Exit
}

public enum AbilityInputActionType
{
    Down,
    Up,
    Hold
}
