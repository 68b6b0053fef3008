using Gameplay.Damage;
using SYSALIN.Game.Player;

namespace SYSALIN.Network
{
    public static partial class NetworkEvents
    {
        /// <summary>
        /// Takes an event's damage off the local player's health, when it is aimed at what the local
        /// player possesses or at no one in particular; damage aimed at another player's agent is
        /// that player's own client's to take.
        /// </summary>
        public static void DealDamageToLocal(UnidentifiedEventData data)
        {
            if (data == null || LocalPlayer.Instance == null)
            {
                return;
            }
            if (data.Target != null && data.Target.Player != LocalPlayer.Instance)
            {
                return;
            }
            DamageManager.Instance.PlayerDamage.TakeDamage(damage =>
            {
                damage.Amount = data.Amount;
                damage.DamageType = data.DamageType;
            });
        }
    }
}
