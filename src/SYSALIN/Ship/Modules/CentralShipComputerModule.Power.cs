using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The computer's count of the ship's power: what is given and what is used, the shield's share,
    /// and the power slider that shows them.
    /// </summary>
    public partial class CentralShipComputerModule
    {
        /// <summary>
        /// The power used and the power available, told to listeners as they change.
        /// </summary>
        public class PowerUsageCategory
        {
            public float Used { get; private set; }

            public float Available { get; private set; }

            /// <summary>
            /// Raised with the power used and the power available.
            /// </summary>
            public readonly GameSignal<float, float> UsageChanged = new GameSignal<float, float>();

            public void Set(float used, float available)
            {
                Used = used;
                Available = available;
                UsageChanged.Invoke(used, available);
            }
        }

        public readonly PowerUsageCategory PowerCategory = new PowerUsageCategory();

        /// <summary>
        /// The ship's shield module, whose cells the computer powers; none when unset.
        /// </summary>
        public ShieldModuleCell ShieldModule;

        /// <summary>
        /// The power of each of the shield module's cells.
        /// </summary>
        public readonly Pairs.PowerList ShieldCellPowerProducts = new Pairs.PowerList();

        public Pairs.Power TotalPower { get; private set; } = Pairs.Power.ZERO;

        public Pairs.Power TotalPowerUsage { get; private set; } = Pairs.Power.ZERO;

        /// <summary>
        /// The angle the power slider was last set to.
        /// </summary>
        public float PowerSliderAngle { get; private set; }

        private GameSignal _onModuleStateUpdated;

        /// <summary>
        /// Raised each time the module's state changes.
        /// </summary>
        public GameSignal OnModuleStateUpdated
        {
            get
            {
                if (_onModuleStateUpdated == null)
                {
                    _onModuleStateUpdated = new GameSignal();
                    StateChanged += _ => _onModuleStateUpdated.Invoke();
                }
                return _onModuleStateUpdated;
            }
        }

        public void AddPower(Pairs.Power power)
        {
            TotalPower += power;
            PowerCategory.Set(TotalPowerUsage.Current, TotalPower.Current);
        }

        public void AddPowerUsage(Pairs.Power usage)
        {
            TotalPowerUsage += usage;
            PowerCategory.Set(TotalPowerUsage.Current, TotalPower.Current);
        }

        /// <summary>
        /// Sets the power slider to the share of power used, as an angle from
        /// <paramref name="startingAngle"/> (none used) to <paramref name="endingAngle"/> (all
        /// used), plus <paramref name="offset"/>; the share is of the power available, or of the
        /// most the users can take when <paramref name="ignoreTotalPower"/> is set. Turns
        /// <paramref name="slider"/> to that angle about its Z axis when one is given, and hands
        /// the angle back.
        /// </summary>
        public float TotalPowerUsageSlider(Transform slider = null, float startingAngle = 0f, float endingAngle = 1f, bool ignoreTotalPower = false, float offset = 0f)
        {
            float whole = ignoreTotalPower ? TotalPowerUsage.Max : TotalPower.Current;
            float share = whole > 0f ? Mathf.Clamp01(TotalPowerUsage.Current / whole) : 0f;
            PowerSliderAngle = Mathf.Lerp(startingAngle, endingAngle, share) + offset;
            if (slider != null)
            {
                slider.localEulerAngles = new Vector3(0f, 0f, PowerSliderAngle);
            }
            return PowerSliderAngle;
        }

        public float TotalPowerUsageSlider(float startingAngle, float endingAngle, bool ignoreTotalPower)
        {
            return TotalPowerUsageSlider(null, startingAngle, endingAngle, ignoreTotalPower);
        }
    }
}
