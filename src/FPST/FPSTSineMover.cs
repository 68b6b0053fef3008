/*
 * Sets local Z each frame to Sin(Time.time * Speed) * Range, in edit mode too, so the object
 * swings between -Range and +Range while x and y are kept.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace FPST
{
   [ExecuteInEditMode]
    public class FPSTSineMover : MonoBehaviour
    {
      [SerializeField] public float Speed;
      [SerializeField] public float Range;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Update()
      {
         var lPos = transform.localPosition;
         lPos.z = Mathf.Sin(Time.time * Speed) * Range;
         transform.localPosition = lPos;
      }
    }
}
