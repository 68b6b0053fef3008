using System.Runtime.CompilerServices;
using SYSALIN.Space;
using SYSALIN.Ship.Tracking;
using Photon.Pun;
using UnityEngine;

namespace SYSALIN.Ship.TargetLocking
{
    /// <summary>
    /// This is a plain class, not a Component, so it cannot be a PhotonView's observed component.
    /// An owning component must forward OnPhotonSerializeView to it.
    /// </summary>
    public partial class TargetLock : IPunObservable
    {
        public readonly TargetLockComponent _targetLockComponent;
        public int Index;
        public OrbitObject TargetObject;
        public OrbitObject PreviousTargetObject;
        public string Label {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        public bool HasTarget {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        public bool IsFocused {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetTarget(OrbitObject newTarget)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
        }
    }
}
