/*
 * Moves the object back and forth along bopAxis on a sine wave, with a random phase, time offset
 * and speed roll fixed in Start and a distance jitter rolled on every update, optionally updating
 * only every few frames.
 */
using System;
using Sirenix.OdinInspector;
using UnityEngine;
using Code.Utilities.Attributes;
using Unity.Mathematics;

public class LocalBopOverTime : MonoBehaviour
{
  [SerializeField]
  public float speed;
  [SerializeField]
  public float speedJitter; // 0-1 aka 0% to 100%
  [SerializeField]
  public Vector3 bopAxis;
  [SerializeField]
  public float bopDistance;
  [SerializeField]
  public float distanceJitter; // 0-1 aka 0% to 100%

  [SerializeField]
  public int framesToSkip = 0;
  public int frameCounter = 0;
  public float addedTime;
  public float phase;
  private float speedJitterRoll;
  public Vector3 originalPosition;

  [BoolToggleButtons("Across Origin", "Away From Origin")]
  [SerializeField]
  public bool bopFromOrigin;

  /// <summary>
  /// speedJitterRoll is rolled once in Start, so with speed 2 and speedJitter 0.5 the result stays
  /// fixed somewhere between 2 and 3 for the object's lifetime.
  /// </summary>
  public float BopSpeed
  {
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    get => speed + speed * speedJitter * speedJitterRoll;
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    set => speed = value;
  }

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public void Start()
  {
    phase = UnityEngine.Random.value * 2 * Mathf.PI;
    speedJitterRoll = UnityEngine.Random.value;
    addedTime = UnityEngine.Random.value * 20;
    // The world position at start is the base every later position is computed from.
    originalPosition = transform.position;
  }

  /*
  FUNCTIONS
  */

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public void Update()
  {
    if(frameCounter++ < framesToSkip)
    {
      return;
    }
    frameCounter = 0;

    var bopSpeed = BopSpeed;
    // When bopFromOrigin is true the wave is mapped to 0..1, so the offset only goes one way along
    // bopAxis; when false it spans -1 to 1 around the base.
    Func<float, float> sin =
      bopFromOrigin
      ? (t => (-Mathf.Sin(t + phase) + 1) / 2)
      : (t => Mathf.Sin(t + phase));
    // With bopFromOrigin the base moves to the start direction scaled to three times bopDistance
    // instead of the start position itself.
    var bopOrigin = bopFromOrigin ? originalPosition.normalized * bopDistance*3 : originalPosition;
    var nextPosition = bopOrigin + this.bopAxis * (sin((Time.time+addedTime) * bopSpeed) * this.bopDistance * (1f + UnityEngine.Random.value * this.distanceJitter));
    // Angle and cross product use position vectors measured from the world origin, taken before
    // the move.
    var angle = Vector3.Angle(transform.position, nextPosition);
    var axis = Vector3.Cross(transform.position, nextPosition); // Find the axis of rotation
    transform.position = nextPosition;

    transform.rotation = Quaternion.AngleAxis(angle, axis);
  }

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public override string ToString()
  {
    return base.ToString()
      + $" X:{(transform.localRotation.eulerAngles.x):F2} Y:{(transform.localRotation.eulerAngles.y):F2} Z:{(transform.localRotation.eulerAngles.z):F2} TIME:{Time.time:F2}";
  }
}
