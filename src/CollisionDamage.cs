using Gameplay.Damage;
using UnityEngine;

/// <summary>
/// The damage a ship takes from running into another, with no attacker behind it.
/// </summary>
public class CollisionDamage : DamageInfo
{
    public CollisionDamage(float amount) : base(null, amount, default, Vector3.zero, Quaternion.identity)
    {
    }
}
