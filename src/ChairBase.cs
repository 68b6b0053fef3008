/*
 * Defines the seat contract. Subclasses supply the seat transforms, the connected module and the
 * taken/freed hooks. The base class routes the RPCs TakeChairGlobal and FreeChairGlobal, and the
 * local TakeChairLocal and FreeChairLocal calls, to those hooks.
 */
using FMODUnity;
using Gameplay.Carryables;
using Photon.Realtime;
using UI;
using Photon.Pun;
using UnityEngine;

public abstract partial class ChairBase : MonoBehaviourPun
{
    public HoldClickerInteractable Clicker;

    public abstract Transform SeatedPoint { get; }
    public abstract Transform UnseatedPoint { get; }

    public abstract void TrySitInChair();

    public abstract void OnChairTakenGlobal();
    public abstract void OnChairFreedGlobal();

    public abstract void OnChairTakenLocal();
    public abstract void OnChairFreedLocal();

    public abstract SYSALIN.Ship.Modules.CellModule ConnectedModule { get; }

    /// <summary>
    /// Callable as a Photon RPC on every client. It only forwards to the global hook, so subclasses
    /// change behaviour by overriding OnChairTakenGlobal.
    /// </summary>
    [PunRPC]
    public virtual void TakeChairGlobal()
    {
        OnChairTakenGlobal();
    }

    [PunRPC]
    public virtual void FreeChairGlobal()
    {
        OnChairFreedGlobal();
    }

    public virtual void TakeChairLocal()
    {
        OnChairTakenLocal();
    }

    public virtual void FreeChairLocal()
    {
        OnChairFreedLocal();
    }
}
