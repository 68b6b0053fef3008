/*
 * The state of an idle clone tube. Entering it closes the hatch through the tube's SetDoorState.
 * It does no work per frame or on exit.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class CloneTubeOpenAvailable : CloneTubeState
{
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
