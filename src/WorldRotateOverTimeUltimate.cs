/*
 * Turns the object about rotateAxis at currentSpeed degrees per second. Start picks zero or speed
 * from startFromHalt, and StartSpeedUp and WindDown set it to speed or zero at once while loading
 * counter or counterWindDown.
 */
using Unity.Profiling;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Serialization;
using Unity.Mathematics;

public class WorldRotateOverTimeUltimate : MonoBehaviour
{
  [SerializeField]
  public float speed;
  public float currentSpeed;
  [SerializeField]
  public Vector3 rotateAxis;
  [SerializeField]
  public bool startFromHalt;
  [SerializeField]
  public bool canRotate;
  [SerializeField]
  public float speedUpDelay;
  [SerializeField]
  public float windDownDelay;
  public float counter;
  public float counterWindDown;

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public void Start()
  {
    if(startFromHalt)
    {
      currentSpeed = 0;
    }
    else
    {
      currentSpeed = speed;
    }
  }

  /*
  FUNCTIONS
  */

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public void Update()
  {
    var rotation = Quaternion.AngleAxis(currentSpeed * Time.deltaTime, rotateAxis.normalized);
    // Unlike WorldRotateOverTime this multiplies localRotation, so the axis is taken in the
    // parent's space, which is world space only when there is no parent.
    transform.localRotation = rotation * transform.localRotation;
  }

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public void StartSpeedUp()
  {
    currentSpeed = speed;
    counter = speedUpDelay;
    counterWindDown = 0;
  }

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public void WindDown()
  {
    currentSpeed = 0;
    counter = 0;
    counterWindDown = windDownDelay;
  }

}
