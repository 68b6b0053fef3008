using System.Runtime.CompilerServices;

/// <summary>
/// State after entry or an inside door request; it keeps the door closed and does nothing per
/// frame.
/// </summary>
public class CloneTubeOpenUnavailable : CloneTubeState
{
    public const float TIME_TO_RELEASE_PLAYER = 0.7f;

    public override bool OpenDoor {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void OnEnter(CloneTube cloneTube) {
        base.OnEnter(cloneTube);
        CloneTube.SetDoorState(false);
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void OnUpdate() {

    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void OnExit() {
    }
}
