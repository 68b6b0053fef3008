/*
 * Once, on Start, turns this object so its forward axis points at its parent's position.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace VFX
{
    public class LookAtParentOnStart : MonoBehaviour
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Start()
        {
            transform.LookAt(transform.parent);
        }
    }
}
