/// <summary>
/// A cryptic core's interval timer: how far it has run (Duration) out of TimerMax, the extra
/// threshold after it (ThreshodMax), the texts shown for the activity, interacting and quitting
/// states and the HUD texts it brings.
/// </summary>
public class CrypticIntervalTimer
{
    public float Duration;
    public float TimerMax;
    public float ThreshodMax;

    public string ActivityInteractionInfo;
    public string ActivityInteractingInfo;
    public string ActivityQuittingInfo;

    public HUD_CrypticInfo HUDDisplayParams;
}
