/*
 * One numbered slot among a ship's target locks. It belongs to a TargetLockComponent and passes
 * itself along when its target changes.
 */
using System.Runtime.CompilerServices;
using SYSALIN.Space;
using SYSALIN.Ship.Tracking;
using Photon.Pun;
using UnityEngine;

namespace SYSALIN.Ship.TargetLocking
{
    public partial class TargetLock : IPunObservable
    {
        public readonly TargetLockComponent _targetLockComponent;
        public int Index;
        public OrbitObject TargetObject;
        public OrbitObject PreviousTargetObject;

        public TargetLock(TargetLockComponent targetLockComponent, int index)
        {
            _targetLockComponent = targetLockComponent;
            Index = index;
        }

        public string Label {
            // Index picks this lock's label from the static TargetLockIdentifier array, so it must
            // be a valid index into that array.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => TargetLockComponent.TargetLockIdentifier[Index];
        }

        public bool HasTarget {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => TargetObject != null;
        }

        public bool IsFocused {
            // A lock without a component is never focused. Otherwise it is focused when the
            // component's focus index equals this lock's Index.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _targetLockComponent != null && _targetLockComponent.FocusTargetIndex == Index;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetTarget(OrbitObject newTarget)
        {
            // The change goes through the component, which receives this lock together with the
            // new target.
            _targetLockComponent.SetTargetLock(this, newTarget);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
        }
    }
}
