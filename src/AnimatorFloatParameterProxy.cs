/*
 * Sets the float parameter named animatorParamName on the assigned animator to whatever value
 * PassFloat receives.
 */
using UnityEngine;

public class AnimatorFloatParameterProxy : MonoBehaviour
{
  [SerializeField]
  public string animatorParamName;
  [SerializeField]
  public Animator animator;
  public int animatorParamId;

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public void Awake()
  {
    animatorParamId = Animator.StringToHash(animatorParamName);
  }

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public void PassFloat(float value)
  {
    // The parameter is looked up by name, so renaming it in the animator controller needs the same
    // change in animatorParamName.
    animator.SetFloat(animatorParamName, value);
  }
}
