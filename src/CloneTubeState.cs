/*
 * Base class for clone tube states. OnEnter stores the owning tube, and subclasses use that tube
 * in OnUpdate and OnExit.
 */
using System.Runtime.CompilerServices;
using Photon.Pun;
using UnityEngine;

public abstract partial class CloneTubeState
{
    public CloneTube CloneTube;
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void OnEnter(CloneTube cloneTube) {
        CloneTube = cloneTube;
    }

    public abstract bool OpenDoor { get; }

    public abstract void OnUpdate();

    public abstract void OnExit();
}
