using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using SYSALIN.Game;
using SYSALIN.Space;
using Client.Player;
using Client.Player.Interactions;
using Gameplay.Utilities;
using UnityEngine;

/// <summary>
/// Applies mods located in the area it's placed at
/// </summary>
public partial class AreaStatEffectApplier : MonoBehaviour, IDescriptiveModifierSource
{
    /// <summary>
    /// The stats applied to every ship inside the area; the same list is used to remove them on
    /// exit and on disable.
    /// </summary>
    [SerializeField]
    public List<StatMod> modsToApply;
    public ContextInfo ContextInfo;

    /// <summary>
    /// List of ships that are affected by the area, and how many of their colliders are
    /// The value has to be stored because when a ship gets destroyed it will not report
    /// Exit trigger messages from it's own colliders, so after it respawns we have no way
    /// of knowing whether it was in the area or not.
    /// To fix that we keep track of ships that are affected by this area,
    /// and how many of their colliders are in the area.
    /// Once the last collider leaves, entry is removed from the dictionary.
    /// </summary>
    [NonSerialized]
    public Dictionary<OrbitObject, AffectedShipInfo> AffectedShips = new ();

    /// <summary>
    /// Raised only for player ships that have been spotted: true when mods are applied, false when
    /// the last collider leaves or the area is disabled.
    /// </summary>
    public Action<PlayerControlledShip, bool> OnPlayerShipApplicationStateChanged;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnTriggerEnter(Collider other)
    {
        // check if we are even supposed to be active
        if(!this.enabled)
            return;

        // check if the multiplayer scene is set already
        if (ContextInfo.MultiplayerScene == null)
            ContextInfo.FillEntireMultiplayerContext();

        // Ships are identified by the network key on the root object, so any collider of a ship
        // maps to the same entry.
        CGInstanceKey key = CGInstanceKey.FromGameObject(other.transform.root.gameObject);
        if (!key.IsValid())
        {
            // it's not a network synced gameobject - still continue if it's a player root obj
            CreatureRoot creature = other.attachedRigidbody.GetComponentOfAttachedRigidbody<CreatureRoot>();
            // Objects with neither a valid key nor a creature on their rigidbody are ignored.
            if (!creature)
            {
                return;
            }

            // Creatures are not reference counted: each entering collider reapplies the mods and a
            // single exit removes them.
            ApplyModsToShip(creature.GetComponent<OrbitObject>());
            return;

        }

        var spaceship = key.ResolveComponent<SpaceCraft>(ContextInfo.MultiplayerScene);

        // Synced objects that are not spacecraft get no mods.
        if (!spaceship) return;

        // note that this intentionally creates a new one when the dictionary doesn't have anything so that the reference counting works properly
        if (!AffectedShips.TryGetValue(spaceship, out var shipInfo))
        {
            shipInfo = new AffectedShipInfo();
            AffectedShips.Add(spaceship, shipInfo);
        }

        // Counts colliders per ship so the mods stay on until the ship's last collider has left.
        shipInfo.AffectedCollidersAmount++;

        // Mods are applied again on every entering collider, not only on the first.
        ApplyModsToShip(spaceship);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnEnable()
    {
        // ships that stayed in the area while it was disabled get their mods back
        foreach (var affectedShip in AffectedShips)
        {
            // Dictionary entries survive OnDisable, so ships that stayed inside get their mods
            // back here.
            ApplyModsToShip(affectedShip.Key);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnTriggerExit(Collider other)
    {
        CGInstanceKey key = CGInstanceKey.FromGameObject(other.transform.root.gameObject);
        if (!key.IsValid())
        {
            // it's not a network synced gameobject - still continue if it's a player root obj
            CreatureRoot creature = other.attachedRigidbody.GetComponentOfAttachedRigidbody<CreatureRoot>();
            if (!creature)
            {
                return;
            }

            // Creatures leave on any single exit, with no collider count to check.
            var target = creature.GetComponent<OrbitObject>();

            foreach (var mod in modsToApply)
            {
                target.RemoveModifier(mod.RetrieveStat(), this);
            }

            return;
        }

        var spaceship = key.ResolveComponent<SpaceCraft>(ContextInfo.MultiplayerScene);

        if (!spaceship) return;

        if (AffectedShips.TryGetValue(spaceship, out var shipInfo))
        {
            shipInfo.AffectedCollidersAmount--;

            // Removal waits until no collider of the ship is still inside; a count at or below
            // zero also ends the entry.
            if (shipInfo.AffectedCollidersAmount <= 0)
            {
                AffectedShips.Remove(spaceship);

                foreach (var mod in modsToApply)
                {
                    spaceship.RemoveModifier(mod.RetrieveStat(), this);
                }

                ConsiderPlayerShipFeedback(spaceship, false);
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ApplyModsToShip(OrbitObject target)
    {
        foreach (var mod in modsToApply)
        {
            target.ApplyStatMod(mod, this);
        }

        ConsiderPlayerShipFeedback(target, true);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ConsiderPlayerShipFeedback(OrbitObject orbitObject, bool isEffectActive)
    {
        if (orbitObject is not PlayerControlledShip playerShip) return;

        // Feedback is skipped for player ships that have not been spotted yet.
        if (!playerShip.HasPlayerBeenSpotted) return;

        if (OnPlayerShipApplicationStateChanged == null) return;

        OnPlayerShipApplicationStateChanged(playerShip, isEffectActive);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnDisable()
    {
        // Entries are kept so OnEnable can restore the mods; only the modifiers themselves are
        // removed here.
        foreach(var playerShip in AffectedShips)
        {
            foreach (var mod in modsToApply)
            {
                playerShip.Key.RemoveModifier(mod.RetrieveStat(), this);
            }

            ConsiderPlayerShipFeedback(playerShip.Key, false);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public string GetHeader()
    {
        // No header; the description alone describes this source.
        return string.Empty;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public string GetDescription()
    {
        StringBuilder builder = new StringBuilder();

        foreach (var statMod in modsToApply)
        {
            // Each mod is followed by ", ", so the text ends with a trailing separator, and an
            // empty list gives an empty string.
            builder.Append($"{statMod}, ");
        }

        return builder.ToString();
    }

    public class AffectedShipInfo
    {
        public int AffectedCollidersAmount;
    }
}
