/*
 * Mirrors an interactive carryable's interaction events onto an item animator and the first-person
 * model. Start writes the carryable index to the animator and subscribes to the started, stopped
 * and completed events, and OnDestroy removes those listeners. All three handlers set the
 * UsingCarryable bool and detach the item from bones; started and stopped also hide or show the
 * first-person model.
 */
using SYSALIN.Client.Ship.Interactions;
using SYSALIN.Game.Player;
using SYSALIN.Ship;
using SYSALIN.Space;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Serialization;
using Object = UnityEngine.Object;

public class InteractiveCarryableAnimator : MonoBehaviour
{
  [FormerlySerializedAs("ínteractiveCarryable")] [SerializeField]
  public SYSALIN.Ship.Object.InteractiveCarryable interactiveCarryable;
  [SerializeField]
  public Animator itemAnimator;
  [SerializeField]
  public string itemAnimatorParameter;
  [SerializeField]
  public Grabbable grabableObject;
  [SerializeField]
  public Vector3 placementPosition;
  [SerializeField]
  public Vector3 placementRotation;
  [SerializeField]
  public int carryableIndex;
  /// <summary>
  /// Animator parameter names used by every handler; the controller needs a bool and an int with
  /// these names.
  /// </summary>
  public const string BOOL_ID = "UsingCarryable";
  public const string CARRYABLE_ID = "CarryableIndex";

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public void Start()
  {
    // The animator may be left unassigned, since every animator call goes through ?. or an early
    // return; interactiveCarryable has no such guard and must be assigned before Start.
    itemAnimator?.SetInteger(CARRYABLE_ID, carryableIndex);
    interactiveCarryable.OnStartedInteraction.AddListener(StartedInteraction);
    interactiveCarryable.OnStoppedInteraction.AddListener(StoppedInteraction);
    interactiveCarryable.OnCompletedInteraction.AddListener(CompletedInteraction);
  }

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public void OnDestroy()
  {
    interactiveCarryable.OnStartedInteraction.RemoveListener(StartedInteraction);
    interactiveCarryable.OnStoppedInteraction.RemoveListener(StoppedInteraction);
    interactiveCarryable.OnCompletedInteraction.RemoveListener(CompletedInteraction);
  }

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public void StartedInteraction()
  {
    itemAnimator?.SetBool(BOOL_ID, true);
    // The index is written again at each start, so a changed carryableIndex reaches the animator.
    itemAnimator?.SetInteger(CARRYABLE_ID, carryableIndex);
    interactiveCarryable.HideFirstPersonModel(true);
    RemoveItemFromBone();
  }

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public void StoppedInteraction()
  {
    // Detaches the item before the first-person model is shown again, the reverse of the started
    // order.
    itemAnimator?.SetBool(BOOL_ID, false);
    RemoveItemFromBone();
    interactiveCarryable.HideFirstPersonModel(false);
  }

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public void CompletedInteraction()
  {
    itemAnimator?.SetBool(BOOL_ID, false);
    RemoveItemFromBone();
  }

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public void RemoveItemFromBone()
  {
    if (itemAnimator == null)
    {
      return;
    }
    // Remove from any bone attachments
    foreach (var bone in itemAnimator.GetComponentsInChildren<Attachment>())
    {
      foreach (var parent in bone.GetComponentsInParent<BoneAttacher>())
      {
        if (parent)
        {
          parent.Deattach();
        }
      }
    }
  }

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public void Reset()
  {
    itemAnimator?.SetBool(BOOL_ID, false);
    RemoveItemFromBone();
  }
}
