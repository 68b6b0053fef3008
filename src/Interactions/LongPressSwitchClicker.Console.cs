namespace Interactions
{
    public partial class LongPressSwitchClicker
    {
        /// <summary>
        /// Whether a press may activate the switch (the console sets it to force wrecks on).
        /// </summary>
        public bool canBeActivated;

        /// <summary>
        /// The powered base the switch drives.
        /// </summary>
        public SwitchBase ThisBase => _thisBase ??= GetComponentInParent<SwitchBase>() ?? gameObject.AddComponent<SwitchBase>();

        private SwitchBase _thisBase;

        public float LastInput;

        /// <summary>
        /// Takes a press of <paramref name="value"/> (held or not); an activatable switch passes
        /// it on to its base.
        /// </summary>
        public void ProcessInput(float value, bool held)
        {
            LastInput = value;
            if (canBeActivated)
            {
                ThisBase.ProcessInput(value, held);
            }
        }
    }

    /// <summary>
    /// A switch's powered base: its power, whether it is broken or has infinite power.
    /// </summary>
    public class SwitchBase : UnityEngine.MonoBehaviour
    {
        public bool infinitePower;
        public float Power;
        public bool broken;
        public bool isSpecial;
        public bool IsOn;

        public void ProcessInput(float value, bool held)
        {
            if (!broken && (infinitePower || Power > 0f))
            {
                IsOn = value > 0f;
            }
        }
    }
}
