using Gameplay.Damage;
using SYSALIN.Game.Player;
using UnityEngine;

/// <summary>
/// The thruster exhaust's harm to the local player standing in it: burn damage and a push along
/// the exhaust.
/// </summary>
public partial class ThrusterEffectPlayerTrigger
{
    /// <summary>
    /// While the local player is inside, burns them by damageMultiplier per second as damage of
    /// the type and pushes them along the exhaust by pushMultiplier per second (a change of
    /// velocity). Called each frame the thruster fires.
    /// </summary>
    public void ApplyEffects(DamageType damageType, float damageMultiplier, float pushMultiplier, Vector3 exhaustVelocity)
    {
        if (!isLocalPlayerInside)
        {
            return;
        }
        var player = LocalPlayer.Instance;
        if (player == null)
        {
            return;
        }
        var dt = Time.deltaTime;
        if (damageMultiplier > 0f)
        {
            player.SendFireDamageMessage(damageMultiplier * dt, damageType);
        }
        if (pushMultiplier != 0f)
        {
            player.ExternalForcePush(exhaustVelocity * (pushMultiplier * dt));
        }
    }
}
