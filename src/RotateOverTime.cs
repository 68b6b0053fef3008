/*
 * Spins the object about its local axes each frame at time turns per second, with fresh random
 * extra speed and direction rolled every frame.
 */
using UnityEngine;

public class RotateOverTime : MonoBehaviour
{
  public float time;
  public Vector3 direction;
  [Tooltip("Added random time")]
  public float randomTime;
  public Vector3 randomVector;

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public void Start()
  {
  }

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public void Update()
  {
    // Speed for this frame lies between time and time plus randomTime.
    var time = this.time + randomTime * UnityEngine.Random.value;
    // Each axis adds its own random share of randomVector, from none to all of it.
    var rotationVector = this.direction + new Vector3(UnityEngine.Random.value * this.randomVector.x, UnityEngine.Random.value * this.randomVector.y, UnityEngine.Random.value * this.randomVector.z);
    // With time 1, direction (0,0,1) and no jitter, a 0.5 s frame adds 180 degrees about local Z.
    var angle = rotationVector * (Time.deltaTime * time * 360);
    transform.localRotation *= Quaternion.Euler(angle);
  }

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public override string ToString()
  {
    return base.ToString()
      + $" X:{(transform.localRotation.eulerAngles.x):F2} Y:{(transform.localRotation.eulerAngles.y):F2} Z:{(transform.localRotation.eulerAngles.z):F2} TIME:{Time.time:F2}";
  }
}
