namespace SYSALIN.Client.Ship.Interactions
{
    public partial class ClickerInteractable
    {
        /// <summary>
        /// How the clicker is pressed: not set, by hand, or by a laser pointer.
        /// </summary>
        public enum ClickerControlMode
        {
            None,
            Hand,
            Laser
        }

        public ClickerControlMode ControlMode { get; private set; } = ClickerControlMode.None;

        /// <summary>
        /// Lets the clicker be pressed by laser, or else by hand.
        /// </summary>
        public void SwitchControlMode(bool useLaser)
        {
            ControlMode = useLaser ? ClickerControlMode.Laser : ClickerControlMode.Hand;
        }

        public void ResetControlModes()
        {
            ControlMode = ClickerControlMode.None;
        }
    }
}
