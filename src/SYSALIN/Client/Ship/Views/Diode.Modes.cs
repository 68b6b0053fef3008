namespace SYSALIN.Client.Ship.Views
{
    public partial class Diode
    {
        /// <summary>
        /// The resting (military) look: the neutral color while set, the positive color otherwise.
        /// </summary>
        public void SetMilitaryState(bool military)
        {
            SetPoweredColor(military ? DiodeSetting.ColorState.Neutral : DiodeSetting.ColorState.Positive);
        }

        /// <summary>
        /// An alerted diode blinks fast; clearing the alert makes it glow constantly again.
        /// </summary>
        public void SetAlerted(bool alerted)
        {
            SetDiodeAnimState(alerted ? DiodeSetting.AnimState.FastBlink : DiodeSetting.AnimState.Constant);
        }
    }
}
