/*
 * Turns a SyncChargeStateObserver.DiodeState into the three calls a Diode needs: power, powered
 * color and animation.
 */
using SYSALIN.Client.Ship.Views;

/// <summary>
/// Shows a SyncChargeStateObserver.DiodeState on a diode: off, blinking neutral, red or green.
/// </summary>
public static class DiodeStateExtensions
{
    public static void SetDiodeState(this Diode diode, SyncChargeStateObserver.DiodeState state)
    {
        switch (state)
        {
            // Blink pairs the neutral color with a fast blink, while Red and Green stay lit
            // constantly with the negative or positive color.
            case SyncChargeStateObserver.DiodeState.Blink:
                diode.SetPowerState(true);
                diode.SetPoweredColor(DiodeSetting.ColorState.Neutral);
                diode.SetDiodeAnimState(DiodeSetting.AnimState.FastBlink);
                break;
            case SyncChargeStateObserver.DiodeState.Red:
                diode.SetPowerState(true);
                diode.SetPoweredColor(DiodeSetting.ColorState.Negative);
                diode.SetDiodeAnimState(DiodeSetting.AnimState.Constant);
                break;
            case SyncChargeStateObserver.DiodeState.Green:
                diode.SetPowerState(true);
                diode.SetPoweredColor(DiodeSetting.ColorState.Positive);
                diode.SetDiodeAnimState(DiodeSetting.AnimState.Constant);
                break;
            // Any other state only cuts power and leaves color and animation as they were; every
            // powered case sets both again.
            default:
                diode.SetPowerState(false);
                break;
        }
    }
}
