/*
 * Spins the object about its local axes at currentSpeed turns per second with jitter, and lets
 * callers switch the spin on or off. Start begins at zero or at speed depending on startFromHalt.
 * StartSpeedUp sets currentSpeed to speed and loads counter from speedUpDelay, while WindDown sets
 * it to zero and loads counterWindDown from windDownDelay. Update applies the current value on
 * every frame that frame skipping lets through.
 */
using System;
using Sirenix.OdinInspector;
using UnityEngine;
using Code.Utilities.Attributes;
using Unity.Mathematics;
using UnityEngine.Serialization;
using Random = UnityEngine.Random;

/// <summary>
/// Like LocalRotateOverTime, but it turns at currentSpeed, which StartSpeedUp and WindDown switch
/// on and off.
/// </summary>
public class LocalRotateOverTimeUltimate : MonoBehaviour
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
  public float currentSpeed;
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


  public float RotationSpeed
  {
    // Re-rolls on each read and adds up to speedJitter times speed on top.
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    get => speed + speed * speedJitter * UnityEngine.Random.value;
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    set => speed = value;
  }

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public void Start()
  {
    addedTime = Random.value * 20;

    if (startFromHalt)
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
    // Same skipping rule as the other rotators: with framesToSkip 1 only every second frame turns.
    if(frameCounter++ < framesToSkip)
    {
      return;
    }
    frameCounter = 0;
    
    var time = RotationSpeed;
    // Direction jitter is re-rolled per axis on each run, in the range direction to direction plus
    // directionJitter.
    var rotationVector = this.direction + new Vector3(UnityEngine.Random.value * this.directionJitter.x, UnityEngine.Random.value * this.directionJitter.y, UnityEngine.Random.value * this.directionJitter.z);
    // currentSpeed carries the jitter factor, so a running object turns at about speed
    // times 360 degrees per second.
    var rotationAmount = Time.deltaTime * currentSpeed * (1 + speedJitter * UnityEngine.Random.value) * 360;
    // Example: currentSpeed 0.5, speedJitter 0.2, direction (0,1,0) and a 0.02 s frame give 3.6 to
    // 4.32 degrees about local Y.
    var angle = rotationVector * (rotationAmount);
    transform.localRotation *= Quaternion.Euler(angle);
  }

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public override string ToString()
  {
    return base.ToString()
      + $" X:{(transform.localRotation.eulerAngles.x):F2} Y:{(transform.localRotation.eulerAngles.y):F2} Z:{(transform.localRotation.eulerAngles.z):F2} TIME:{Time.time:F2}";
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
    // The stop is immediate: the next updated frame applies zero rotation.
    currentSpeed = 0;
    counter = 0;
    counterWindDown = windDownDelay;
  }

}
