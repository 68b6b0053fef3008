/*
 * Moves its object along local Z by Speed units per second each frame, in edit mode as well. It
 * clamps z to [-Range, Range], so the object stops at either end instead of turning back.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace FPST
{
   [ExecuteInEditMode]
    public class FPSTLinearMover : MonoBehaviour
    {
      [SerializeField] public float Speed;
      [SerializeField] public float Range;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Update()
      {
         var lPos = transform.localPosition;
         lPos.z = lPos.z + (Speed * Time.deltaTime);
         lPos.z = Mathf.Clamp(lPos.z, -Range, Range);
         transform.localPosition = lPos;
      }
    }
}
