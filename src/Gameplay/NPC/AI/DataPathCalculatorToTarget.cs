/*
 * Path calculator that heads straight from FromPoint to ToPoint. Its near and far directions are
 * the same normalized vector, and the direction data pairs that vector with ToPoint.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    public partial class DataPathCalculatorToTarget : DataPathCalculator
    {
        public Vector3 ToPoint;
        public float ReachDistance;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Vector3 GetNextNearDirection()
        {
            // Gives the zero vector when FromPoint and ToPoint coincide.
            return (ToPoint - FromPoint).normalized;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Vector3 GetNextFarDirection()
        {
            return (ToPoint - FromPoint).normalized;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override (Vector3 Direction, Vector3 PointPosition) GetDirectionData()
        {
            var direction = GetNextFarDirection();

            return (direction, ToPoint);
        }
    }
}
