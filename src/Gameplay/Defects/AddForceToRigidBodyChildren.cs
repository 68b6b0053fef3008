/*
 * Pushes every rigidbody under a target root in one burst, giving each a jittered velocity change
 * and optionally a random spin. DelayedPush only raises the OnStartPush event for whatever
 * listeners are wired in the inspector.
 */
using System.Reflection;
 using System;
 using SYSALIN.Object;
 using DG.Tweening;
 using UnityEngine;
 using UnityEngine.Events;
 using UnityEngine.PlayerLoop;
 using Random = UnityEngine.Random;
 
 namespace Gameplay.Defects
 {
     public class AddForceToRigidBodyChildren : MonoBehaviour
     {
         public Transform TargetRoot;
         public Vector3 ForceDirection;
         public float ForceMagnitude;
         public float ForceMagnitudeJitter;
         public float RandomTorqueRange;
 
         public UnityEvent OnStartPush;
         
         [Obfuscation(Exclude = true)]
         public void ApplyForceToChildren()
         {
             var rbs = SYSALIN.Object.RigidBodyUtils.GatherAllRigidbodiesForObject(TargetRoot);
 
             foreach (var rb in rbs)
             {
                 if (rb == null)
                 {
                     continue;
                 }
                 
                 // With ForceMagnitude 10 and jitter 2, each body gets a speed change of 8 to 12
                 // times ForceDirection's length; VelocityChange ignores mass.
                 var ranrange = Random.Range(-ForceMagnitudeJitter, ForceMagnitudeJitter);
                 rb.AddForce(ForceDirection * (ForceMagnitude + ranrange), ForceMode.VelocityChange);
 
                 // A torque range of about zero skips the spin step entirely.
                 if (Mathf.Approximately(RandomTorqueRange, 0.0f))
                 {
                     continue;
                 }
                 
                 rb.AddRelativeTorque(Random.insideUnitSphere * Random.Range(-RandomTorqueRange, RandomTorqueRange));
             }
         }
 
         [Obfuscation(Exclude = true)]
         public void DelayedPush()
         {
             OnStartPush.Invoke();
         }
     }
 }
