using UnityEngine;

namespace BufferedEvents.Impacts
{
    /// <summary>
    /// An amount of damage taken and where in the world it was taken.
    /// </summary>
    public readonly struct DamageTakenWithPosition
    {
        public readonly Vector3 Position;
        public readonly float Damage;

        public DamageTakenWithPosition(Vector3 position, float damage)
        {
            Position = position;
            Damage = damage;
        }
    }
}
