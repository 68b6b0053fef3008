using UnityEngine;
using UnityEngine.UIElements;

namespace UI.Core
{
    /// <summary>
    /// RadialPipVE as a shield display drives it: end of the damage blink, turning the gauge on
    /// and off, and showing a share of its full value.
    /// </summary>
    public partial class RadialPipVE
    {
        /// <summary>
        /// Takes the damage blink class off again (DamageBlink schedules this).
        /// </summary>
        public void StopDamageBlink()
        {
            ToggleBlink(RADIAL_PIP_DAMAGE_BLINK, false);
        }

        /// <summary>
        /// Turns the gauge on or off, as the shield it shows is switched on or off.
        /// </summary>
        public void ToggleEnable(bool state)
        {
            SetEnabled(state);
        }

        /// <summary>
        /// Shows the given share (0 to 1) of the gauge's full value: Value becomes that share of
        /// MaxValue, rounded, and the pips and label are updated.
        /// </summary>
        public void SetSegment(float ratio)
        {
            if (float.IsNaN(ratio))
            {
                ratio = 0f;
            }
            Value = Mathf.RoundToInt(Mathf.Clamp01(ratio) * MaxValue);
            if (label != null && pips != null)
            {
                SetValue(Value);
            }
        }
    }
}
