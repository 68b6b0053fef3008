/*
 * Gathers the default assets the game reads through one DataTable asset, made from the
 * SYSALIN/Data Tables menu. It holds session setups for each session kind, the two default ship
 * loadouts, the player character, references to spawnable objects and carryables, the character
 * input asset, and fallback context info and weapon tags. It holds only serialized fields and has
 * no logic.
 */
using Client.Player;
using Client.Player.Interactions;
using Code.UI;
using SYSALIN.Objects;
using Cinemachine;
using Gameplay.CompositeWeapons;
using Opsive.UltimateCharacterController.Objects;
using Opsive.UltimateCharacterController.Traits;
using Opsive.UltimateCharacterController.Utility;
using ResourceAssets;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using SYSALIN.Ship.Object;

[CreateAssetMenu(fileName = "DefaultAssetTable", menuName = "SYSALIN/Data Tables/DefaultAssetTable")]
public class DefaultAssetTable : DataTable<DefaultAssetTable>
{
    /// <summary>
    /// One GameSessionData asset for each session kind; each wraps a GameSession.
    /// </summary>
    public GameSessionData TestSession;
    public GameSessionData GameSessionMission;
    public GameSessionData GameSessionHub;
    public GameSessionData GameSessionAwakening;

    /// <summary>
    /// Default loadouts for the two ship classes, each held as a ShipLoadoutData asset.
    /// </summary>
    public ShipLoadoutData DefaultFrigate;
    public ShipLoadoutData DefaultDestroyer;

    public GameObject PlayerCharacter;
    public CompositeWeaponBuildBox BuildBoxCompositeWeapon;
    [CloneStarObjectPicker] public CloneStarObjectRef DefaultLootableChest;
    [CloneStarObjectPicker] public CloneStarObjectRef DefaultLoreTerminal;

    public InputActionAsset CharacterInputAsset;

    public GameObjectRef SpawnerPrefab;

    /// <summary>
    /// A list, so several blank crates can be set; the other carryable here is a single reference.
    /// </summary>
    [CarryableItemPicker]
    public List<CarryableRef> BlankCrates;
    public GameObjectRef NPCVoidJumpArrival;
    [CloneStarObjectPicker]
    public CloneStarObjectRef DefaultCarePackageAsset;
    [CarryableItemPicker]
    public CarryableRef DefaultHomunculus;

    public ContextInfo MissingContextInfo;
    public Gameplay.Tags.CsTag PrimaryWeaponDefaultTag;
    public Gameplay.Tags.CsTag SecondaryWeaponDefaultTag;
    public ContextInfo SurvivorWaveContextInfo;
}
