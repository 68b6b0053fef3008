/*
 * Turns the object about a fixed world axis at speed degrees per second.
 */
using Unity.Profiling;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Serialization;
using Unity.Mathematics;

public class WorldRotateOverTime : MonoBehaviour
{
  [SerializeField]
  public float speed;
  [SerializeField]
  public Vector3 rotateAxis;

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public void Start()
  {
  }

  /*
  FUNCTIONS
  */

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public void Update()
  {
    var rotation = Quaternion.AngleAxis(speed * Time.deltaTime, rotateAxis.normalized);
    // Putting the step on the left rotates about the world axis; speed 90 with axis (0,1,0) gives
    // a quarter turn per second.
    transform.rotation = rotation * transform.rotation;
  }
}
