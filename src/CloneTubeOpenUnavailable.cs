using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// State after entry or an inside door request; it keeps the door closed and, after
/// TIME_TO_RELEASE_PLAYER, makes the tube available again: after an inside request (the player was
/// already inside when it began) the player is released first.
/// </summary>
public class CloneTubeOpenUnavailable : CloneTubeState
{
    public const float TIME_TO_RELEASE_PLAYER = 0.7f;

    public float _onEnterTimeStamp;

    /// <summary>
    /// Set when the state began with a player already inside (an inside request, not an entry).
    /// </summary>
    public bool _releasePlayer;

    public override bool OpenDoor {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void OnEnter(CloneTube cloneTube) {
        base.OnEnter(cloneTube);
        CloneTube.SetDoorState(false);
        _onEnterTimeStamp = Time.time;
        _releasePlayer = CloneTube.GetOccupant() is not null;
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void OnUpdate() {
        if (!CloneTube.photonView.IsMine || Time.time - _onEnterTimeStamp < TIME_TO_RELEASE_PLAYER) {
            return;
        }
        if (_releasePlayer) {
            CloneTube.ReleaseOccupant();
        }
        CloneTube.ChangeState(CloneTube.StateOpenAvailable);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void OnExit() {
    }
}
