/*
 * Spins the object about its local axes on updated frames, with speed and per-axis direction
 * jitter rolled anew on each update and an option to skip frames.
 */
using System;
using Sirenix.OdinInspector;
using UnityEngine;
using Code.Utilities.Attributes;
using Unity.Mathematics;
using UnityEngine.Serialization;

public partial class LocalRotateOverTime : MonoBehaviour
{
  /// <summary>
  /// The game object will rotate on all axis
  /// </summary>
  [FormerlySerializedAs("time")] [SerializeField]
  public float speed;

  [FormerlySerializedAs("randomTime")] [SerializeField]
  public float speedJitter; // 0-1 aka 0% to 100%
  [SerializeField]
  public Vector3 direction;
  [FormerlySerializedAs("randomVector")] [SerializeField]
  public Vector3 directionJitter;

  [SerializeField]
  public int framesToSkip = 0;
  public int frameCounter = 0;
  public float addedTime;

  public float RotationSpeed
  {
    // Rolls a new random value on every read: speed 1 with speedJitter 0.5 yields anything from 1
    // to 1.5.
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    get => speed + speed * speedJitter * UnityEngine.Random.value;
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    set => speed = value;
  }

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public void Start()
  {
    addedTime = UnityEngine.Random.value * 20;
  }

  /*
  FUNCTIONS
  */

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public void Update()
  {
    // Post-increment means framesToSkip 2 runs on every third frame: counts 0 and 1 return, count
    // 2 runs and resets.
    if(frameCounter++ < framesToSkip)
    {
      return;
    }
    frameCounter = 0;
    
    var time = RotationSpeed;
    // Each axis gets a fresh random share of directionJitter, so direction (0,1,0) with jitter
    // (0,0.5,0) scales the Y turn by 1 to 1.5.
    var rotationVector = this.direction + new Vector3(UnityEngine.Random.value * this.directionJitter.x, UnityEngine.Random.value * this.directionJitter.y, UnityEngine.Random.value * this.directionJitter.z);
    // Speed counts turns per second: a speed of 1 with direction (0,1,0) turns 360 degrees a
    // second on Y.
    var rotationAmount = Time.deltaTime * time * 360;
    var angle = rotationVector * (rotationAmount);
    // Multiplying on the right applies the step in the object's own local axes.
    transform.localRotation *= Quaternion.Euler(angle);
  }

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public override string ToString()
  {
    return base.ToString()
      + $" X:{(transform.localRotation.eulerAngles.x):F2} Y:{(transform.localRotation.eulerAngles.y):F2} Z:{(transform.localRotation.eulerAngles.z):F2} TIME:{Time.time:F2}";
  }
}
