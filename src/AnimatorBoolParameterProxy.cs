/*
 * Sets the bool parameter named animatorParamName on the assigned animator to whatever value
 * PassBool receives.
 */
using UnityEngine;

public class AnimatorBoolParameterProxy : MonoBehaviour
{
  [SerializeField]
  public string animatorParamName;
  [SerializeField]
  public Animator animator;

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public void PassBool(bool value)
  {
    animator.SetBool(animatorParamName, value);
  }
}
