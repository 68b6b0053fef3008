/*
 * Relays a void rift's state changes to three UnityEvents, subscribing in Start and unsubscribing
 * in OnDestroy.
 */
using DG.Tweening;
using Gameplay.SectorGameplay;
using Opsive.Shared.Events;
using UnityEngine;
using UnityEngine.Events;

public class VoidRiftFx : MonoBehaviour
{
  [SerializeField]
  public VoidRift rift;
  [SerializeField]
  public Animator animator;
  public UnityEvent OnOpening;
  public UnityEvent OnStable;
  public UnityEvent OnClosing;

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public void Start()
  {
    // rift must be assigned before Start, and states reported before this subscription are not
    // relayed.
    rift.OnStateChanged += StateChanged;
  }

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public void OnDestroy()
  {
    rift.OnStateChanged -= StateChanged;
  }

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public void StateChanged(VoidRift.RiftState state)
  {
    switch (state)
    {
      case VoidRift.RiftState.Opening:
        OnOpening.Invoke();
        break;
      case VoidRift.RiftState.Stable:
        OnStable.Invoke();
        break;
      case VoidRift.RiftState.Closing:
        OnClosing.Invoke();
        break;
      // Destroyed and any state without a case fire no event.
      default:
      case VoidRift.RiftState.Destroyed:
        break;
    }
  }
}
