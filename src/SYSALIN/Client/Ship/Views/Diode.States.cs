namespace SYSALIN.Client.Ship.Views
{
    public partial class Diode
    {
        /// <summary>
        /// Sets colour and animation from raw numbers: the DiodeSetting.ColorState and
        /// DiodeSetting.AnimState values cast to int.
        /// </summary>
        public void SetState(int colorState, int animState)
        {
            SetPoweredColor((DiodeSetting.ColorState)colorState);
            SetDiodeAnimState((DiodeSetting.AnimState)animState);
        }
    }
}
