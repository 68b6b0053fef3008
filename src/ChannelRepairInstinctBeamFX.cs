/*
 * A pooled beam effect aimed at one ResourceContainer. Initialize binds it to its controller and
 * target and fires FadeIn toward the target. DelayedAddToReserves fires FadeOut and deactivates
 * the object after FadeOutDelay seconds. Each disable hands the instance back to the controller's
 * reserve and cancels any pending delayed disable.
 */
using System.Collections;
using SYSALIN.Ship.Object;
using UnityEngine;
using UnityEngine.Events;

public class ChannelRepairInstinctBeamFX : MonoBehaviour
{
  public float FadeOutDelay = 0.5f;
  public ChannelRepairInstinctBeamFXController controller;
  public Coroutine delayedDisableFlow = null;
  public Transform target;
  public UnityEvent<Transform> FadeIn;
  public UnityEvent FadeOut;

  public void Initialize(ChannelRepairInstinctBeamFXController controller, ResourceContainer target)
  {
    this.controller = controller;
    this.target = target.transform;
    // OnEnable also fires FadeIn, so calling it here covers an object that is already active when
    // it is bound to a target.
    if (gameObject.activeSelf)
    {
      OnEnable();
    }
  }

  public void OnEnable()
  {
    FadeIn.Invoke(target);
  }

  public void OnDisable()
  {
    controller.AddFXToReserves(this);
    if (delayedDisableFlow == null)
    {
      return;
    }

    StopCoroutine(delayedDisableFlow);
    delayedDisableFlow = null;
  }

  public void DelayedAddToReserves()
  {
    if (!gameObject.activeSelf)
    {
      return;
    }

    // The ??= keeps repeated removal requests from starting a second delayed disable.
    delayedDisableFlow ??= StartCoroutine(DelayedDisableFlow());
    FadeOut?.Invoke();
  }

  public IEnumerator DelayedDisableFlow()
  {
    yield return new WaitForSeconds(FadeOutDelay);
    gameObject.SetActive(false);
    delayedDisableFlow = null;
  }
}
