/*
 * Forwards each HandInPlace call as the GrapplingHandInPlace UnityEvent.
 */
using UnityEngine;
using UnityEngine.Events;

public class GrapplingHookAnimatorProxy : MonoBehaviour
{
  public UnityEvent GrapplingHandInPlace;

  public void HandInPlace()
  {
    GrapplingHandInPlace.Invoke();
  }
}
