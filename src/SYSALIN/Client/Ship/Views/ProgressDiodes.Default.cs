namespace SYSALIN.Client.Ship.Views
{
    public partial class ProgressDiodes
    {
        /// <summary>
        /// Back to the idle look: any running progress stops, every diode goes dark and the stage
        /// count starts over.
        /// </summary>
        public void SwitchToDefault()
        {
            StopAllCoroutines();
            lastStage = 0;
            if (diodes == null)
            {
                return;
            }

            for (int i = 0; i < diodes.Length; i++)
                diodes[i].SetPowerState(false);
        }
    }
}
