using Gameplay.Damage;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// One damage request: who asks (a label), how much, of which type, and after how many seconds
    /// it lands.
    /// </summary>
    public class DamageData
    {
        public string Source;
        public float Amount;
        public DamageType DamageType;
        public float Delay;

        public DamageData(string source, float amount, DamageType damageType, float delay)
        {
            Source = source;
            Amount = amount;
            DamageType = damageType;
            Delay = delay;
        }
    }
}
