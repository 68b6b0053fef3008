/*
 * Base for path calculators. Each subclass turns FromPoint into a near direction, a far direction,
 * and a direction paired with its target point.
 */
using SYSALIN.Client.Utils;
using System.Runtime.CompilerServices;
using UnityEngine;


namespace Gameplay.NPC.AI
{
    public abstract class DataPathCalculator : BaseData
    {
        public Vector3 FromPoint;

        public abstract Vector3 GetNextNearDirection();

        public abstract Vector3 GetNextFarDirection();

        public abstract (Vector3 Direction, Vector3 PointPosition) GetDirectionData();
    }
}
