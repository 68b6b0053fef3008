namespace Gameplay.Damage
{
    public partial class DamageDataPlus
    {
        /// <summary>
        /// The damage's type, as the damage callers set it (the same as Type).
        /// </summary>
        public DamageType DamageType
        {
            get => Type;
            set => Type = value;
        }
    }
}
