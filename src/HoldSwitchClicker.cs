/*
 * A switch that flips its state on press and flips it back on release, so it differs only while
 * held. PressedDownState ignores a repeated start or end.
 */
using SYSALIN.Client.Ship.Interactions;

public class HoldSwitchClicker : SwitchClicker
{
    public bool PressedDownState;

    public override void HandleClickStart()
    {
        //If Already clicked
        if (PressedDownState)
            return;

        UpdateState(!OnState);
        PressedDownState = true;

    }

    public override void HandleClickEnd()
    {
        if (!PressedDownState)
            return;

        UpdateState(!OnState);
        PressedDownState = false;
    }
}
