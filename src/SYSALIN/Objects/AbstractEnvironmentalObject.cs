/*
 * Base for networked objects that can be inside a ship or out in space. The flag is synced through
 * Photon: the writer sends IsInSpace, and receivers apply it through SetInSpace, which stores it
 * and raises OnIsInSpaceChanged. Ship defaults to the local player's ship.
 */
using System;
using System.Runtime.CompilerServices;
using SYSALIN.Space;
using SYSALIN.Ship;
using Photon.Pun;
using UnityEngine;

namespace SYSALIN.Objects{
  public abstract class AbstractEnvironmentalObject : OrbitObject, IEnvironmentalObject{
    public bool _isInSpace = false;
    public Action<bool> OnIsInSpaceChanged;

    public virtual PlayerControlledShip Ship => PlayerControlledShip.LocalPlayerShip;

    public bool IsInSpace{
      [MethodImpl(MethodImplOptions.NoInlining)]
      get => _isInSpace;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set => SetInSpace(value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info){
      if (stream.IsWriting)
      {
        stream.SendNext(IsInSpace);
      }
      else
      {
        SetInSpace((bool) stream.ReceiveNext());
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void SetInSpace(bool isInSpace){
      _isInSpace = isInSpace;
      OnIsInSpaceChanged?.Invoke(isInSpace);
    }
  }
}
