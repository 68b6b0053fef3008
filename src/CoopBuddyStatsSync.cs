/*
 * Tracks this player's situation as boolean flags and keeps them in step across the network
 * through Photon serialization. Locally, death, cloning, clone-tube, jetpack and chair events set
 * the flags and call UpdateStatus. OnPhotonSerializeView writes the seven flags in a fixed order.
 * Receiving clients read them back in that order without firing change events, then call
 * UpdateStatus once. The static chair hooks made in Awake are removed in OnDestroy.
 */
using System.Collections.Generic;
using SYSALIN.Game.Player;
using Gameplay.SpacePlatforms;
using Photon.Pun;
using UnityEngine;

/// <summary>
/// Broadcasts this player's stats to co-op team mates
/// </summary>
public partial class CoopBuddyStatsSync : MonoBehaviourPun, IPunObservable
{
    public Player player;
    public CharacterAtmosphericDataTracker atmosphereTracker;

    /// <summary>
    /// Awake starts the flags as on ship with a jetpack, with every other state false.
    /// </summary>
    public EventVariable<bool> IsOnShip, HasJetpack, InCloneTube, InHelm, InTurret, IsDead,InOtherChair;

    public ChairBase takenChair;
    
    public EventVariable<CoopBuddyData.EPlayerStatus> status;

    [System.NonSerialized]
    public List<EventVariable<bool>> PlayerStatusList;
    
    public void Awake()
    {
        IsOnShip = new EventVariable<bool> { value = true };
        HasJetpack = new EventVariable<bool> { value = true };
        InCloneTube = new EventVariable<bool> { value = false };
        InHelm = new EventVariable<bool> { value = false };
        InTurret = new EventVariable<bool> { value = false };
        IsDead = new EventVariable<bool> { value = false };
        InOtherChair = new EventVariable<bool> { value = false };
        
        PlayerStatusList = new List<EventVariable<bool>>(){IsOnShip, HasJetpack, InCloneTube, InHelm, InHelm,InTurret,IsDead,InOtherChair};

        // These are static chair events, so any chair change reaches this component (ChairTaken
        // keeps only its player's); they are removed in OnDestroy.
        ChairBase.ChairTaken += ChairTaken;
        ChairBase.ChairFreed += ChairFreed;
    }


    public void PlayerCloned(Player player)
    {
        // Cloning puts the player back on the ship and alive; the other flags keep their values.
        IsOnShip.Value = true;
        IsDead.Value = false;
        UpdateStatus();
    }
    
    public void OnPlayerDied(Player player)
    {
        IsDead.Value = true;
        UpdateStatus();
    }

    /// <summary>
    /// The chair events are static: only a chair that this sync's player took counts.
    /// </summary>
    public void ChairTaken(ChairBase chair)
    {
        // A chair whose view has no owner never matches, even when this view has no owner either.
        if (chair.photonView.Owner == null || chair.photonView.Owner != photonView.Owner)
            return;
        takenChair = chair;
        // A loadout console chair is still recorded as taken, so ChairFreed clears it later, but
        // it sets no flags and skips UpdateStatus.
        if(takenChair is LoadoutConsoleChair)
            return;
        
        InOtherChair.Value = true;

        // Helm is judged by the connected module and turret by the chair type. InOtherChair is set
        // for any non-loadout chair, these two included.
        if (chair.ConnectedModule is SYSALIN.Ship.Modules.Helm)
            InHelm.Value = true;
        else if (chair is TurretChair)
            InTurret.Value = true;
        
        UpdateStatus();
    }
    public void ChairFreed(ChairBase chair)
    {
        // Matches by reference, so only the chair recorded by ChairTaken is released and chairs
        // freed by others are ignored.
        if (chair != takenChair)
            return;
        takenChair = null;
        InOtherChair.Value = false;
        
        if (chair.ConnectedModule is SYSALIN.Ship.Modules.Helm)
            InHelm.Value = false;
        
        if (chair is TurretChair)
            InTurret.Value = false;
    }
    
    public void CloneTubeChanged(Player player, bool state)
    {
        InCloneTube.Value = state;
        UpdateStatus();
    }

    public void JetpackStateChanged(Player player, bool arg2)
    {
        // Reads the jetpack state from the player rather than from the event's bool argument.
        HasJetpack.Value = player.HasJetpack;
        UpdateStatus();
    }

    public void Checkoutside(SpacePlatform platform)
    {
    }

    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.IsWriting)
        {
            // Write and read order must match exactly: IsOnShip, HasJetpack, InCloneTube, InHelm,
            // InTurret, IsDead, InOtherChair. A new flag must go into both branches at the same
            // position.
            stream.SendNext(IsOnShip.Value);
            stream.SendNext(HasJetpack.Value);
            stream.SendNext(InCloneTube.Value);
            stream.SendNext(InHelm.Value);
            stream.SendNext(InTurret.Value);
            stream.SendNext(IsDead.Value);
            stream.SendNext(InOtherChair.Value);
        }

        else
        {
            // SetNoNotify stores each value without firing OnChanged, so UpdateStatus runs once
            // after all seven are read.
            IsOnShip.SetNoNotify((bool) stream.ReceiveNext());
            HasJetpack.SetNoNotify((bool) stream.ReceiveNext());
            InCloneTube.SetNoNotify((bool) stream.ReceiveNext());
            InHelm.SetNoNotify((bool) stream.ReceiveNext());
            InTurret.SetNoNotify((bool) stream.ReceiveNext());
            IsDead.SetNoNotify((bool) stream.ReceiveNext());
            InOtherChair.SetNoNotify((bool) stream.ReceiveNext());
            UpdateStatus();
        }
    }
    /// <summary>
    /// Ignores its argument; its signature matches an Action&lt;bool&gt; handler.
    /// </summary>
    public void UpdateStatus(bool z)
    {
        UpdateStatus();
    }

    public void OnDestroy()
    {
        ChairBase.ChairTaken -= ChairTaken;
        ChairBase.ChairFreed -= ChairFreed;
    }
}
