namespace Gameplay.Power
{
    public partial class PowerDrain
    {
        /// <summary>
        /// A name for the drain given by the object that added it.
        /// </summary>
        public string id;

        /// <summary>
        /// The power system the drain draws from; setting one connects the drain to it.
        /// </summary>
        public PowerPropagator cell
        {
            get => Propagator;
            set
            {
                if (value == Propagator)
                {
                    return;
                }

                DisconnectFromPowerSystem();
                if (value != null)
                {
                    ConnectToPowerSystem(value);
                }
            }
        }

        /// <summary>
        /// The power the drain wants before modifiers.
        /// </summary>
        public int powerUse
        {
            get => PowerWanted != null ? PowerWanted.BaseValue : 0;
            set
            {
                if (PowerWanted == null)
                {
                    PowerWanted = new Gameplay.Utilities.ModifiableInt(value);
                }
                else
                {
                    PowerWanted.BaseValue = value;
                    PowerWanted.RecalculateValue();
                }
            }
        }
    }
}
