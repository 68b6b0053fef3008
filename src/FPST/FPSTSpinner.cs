/*
 * Spins its object about local Z by Speed degrees per second, composing onto its local rotation
 * each frame, also in edit mode.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace FPST
{
   [ExecuteInEditMode]
    public class FPSTSpinner : MonoBehaviour
    {
      [SerializeField] public float Speed;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Update()
      {
         transform.localRotation *= Quaternion.Euler(0, 0, Speed * Time.deltaTime);
      }
    }
}
