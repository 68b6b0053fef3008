namespace Gameplay.Damage
{
    /// <summary>
    /// Where damage is dealt from: the receiver of the damage that hits the local player.
    /// </summary>
    public class DamageManager
    {
        public static DamageManager Instance { get; } = new DamageManager();

        public readonly PlayerDamageReceiver PlayerDamage = new PlayerDamageReceiver();
    }
}
