/*
 * A component that keeps a direction and a spacing from the inspector. Each of its methods,
 * including the editor's Reset and OnDrawGizmosSelected messages, has an empty body and changes no
 * state.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

namespace Code.Gameplay.Utils
{
    public class AutoLayoutChildren : MonoBehaviour
    {
        [SerializeField] public Vector3 configDirection;
        [SerializeField] public float spacing;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reset() {}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LayoutChildren() {}


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDrawGizmosSelected() {}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DrawArrowEnd(Vector3 startPosition, Vector3 endPosition, Color color) {}
    }
}
