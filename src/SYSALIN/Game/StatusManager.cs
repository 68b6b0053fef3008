using System.Collections.Generic;
using SYSALIN.Game.Player;
using ToolClasses;

namespace SYSALIN.Game
{
    /// <summary>
    /// Keeps the status effects in force, by status name with their modifier, and applies them to
    /// a character.
    /// </summary>
    public class StatusManager : Singleton<StatusManager>
    {
        public readonly Dictionary<string, float> ActiveStatusEffects = new Dictionary<string, float>();

        public void SetStatusEffect(string status, float modifier)
        {
            ActiveStatusEffects[status] = modifier;
        }

        public void ApplyStatusEffectModifiers(DataCharacterController controller)
        {
            if (controller == null) return;
            foreach (var effect in ActiveStatusEffects)
            {
                controller.SetStatusEffectModifier(effect.Key, effect.Value);
            }
        }
    }
}
