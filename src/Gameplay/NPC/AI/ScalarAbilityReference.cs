using Gameplay.Utilities;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Ties a scalar stat mod to an ability's modifiable value: whenever the value changes, the
    /// mod's amount is set to it.
    /// </summary>
    public class ScalarAbilityReference
    {
        public ModifiableFloat Source { get; private set; }
        public ScalarStatMod Mod { get; private set; }

        public float Value => Source != null ? Source.Value : 0f;

        public static ScalarAbilityReference CreateWithReference(ModifiableFloat source, ScalarStatMod mod)
        {
            var reference = new ScalarAbilityReference { Source = source, Mod = mod };
            if (source != null)
            {
                source.OnValueChange += reference.Refresh;
            }
            return reference;
        }

        /// <summary>
        /// Copies the current value into the mod.
        /// </summary>
        public void Refresh()
        {
            if (Mod != null)
            {
                Mod.SetAmount(Value);
            }
        }

        /// <summary>
        /// Stops following the value.
        /// </summary>
        public void Release()
        {
            if (Source != null)
            {
                Source.OnValueChange -= Refresh;
            }
        }
    }
}
