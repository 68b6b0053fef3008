/*
 * Jetpack item that switches the FlyJetpack ability on when equipped and off when unequipped.
 * Equip runs the base equip first and enables the ability only if the item's instantiated object
 * is active in the hierarchy. Unequip always disables it. ContainerGuid maps the resource-asset
 * interface onto the serialized assetGUID.
 */
using System.Runtime.CompilerServices;
using SYSALIN.Game.Player;
using Opsive.UltimateCharacterController;
using Opsive.UltimateCharacterController.AddOns.Multiplayer.PhotonPun;
using Opsive.UltimateCharacterController.Character;
using Opsive.UltimateCharacterController.Items;
using ResourceAssets;
using UnityEngine;
using UnityEngine.Events;

public class JetpackItem : CharacterItem, ISelfReferencingResourceAsset
{
    [SerializeField]
    public GUIDUnion assetGUID;

    /// <summary>
    /// The jetpack object put on the player.
    /// </summary>
    [SerializeField]
    public GameObject spawnPrefab;
    
    public UltimateCharacterLocomotion _characterLocomotion = null;
    public FlyJetpack _flyAbility = null;

    public LocalPlayer cachedLocalPlayer = null;

    public GUIDUnion ContainerGuid { get => assetGUID; set => assetGUID = value; }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void Equip(bool immediateEquip)
    {
        base.Equip(immediateEquip);

        // An inactive instantiated object leaves the fly ability as it was.
        if (InstantiatedGameObject.activeInHierarchy == false)
            return;

        // The null-conditional call skips this when no FlyJetpack is assigned.
        _flyAbility?.EnableAbility();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void Unequip()
    {
        base.Unequip();
        _flyAbility?.DisableAbility();
    }
}
