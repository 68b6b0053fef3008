/*
 * Drives Move either from Update, once per rendered frame, or from FixedUpdate, once per physics
 * step, as UseFixedUpdate selects. Both methods read the flag on every call, so flipping it at
 * runtime switches loops at once, and Move never runs from both.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace FPST
{
   public partial class FPSMover : MonoBehaviour
   {

      [SerializeField] public GameObject RefObject;
      
      [SerializeField] public float Interval;

      [SerializeField] public Transform StartPoint, EndPoint;
      [SerializeField] public float Speed;
      [SerializeField] public bool UseFixedUpdate;

      /// <summary>
      /// Defaults to 100 when the component is first created.
      /// </summary>
      [SerializeField] public float dist = 100;

      [SerializeField] public List<GameObject> movingObjects = new List<GameObject>();
      
      #region Unity lifecycle
      
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void Start() 
      {
      }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Update()
      {
         if (!UseFixedUpdate)
         {
            Move();
         }
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void FixedUpdate()
      {
         if (UseFixedUpdate)
         {
            Move();
         }
      }
      #endregion
   }
}
