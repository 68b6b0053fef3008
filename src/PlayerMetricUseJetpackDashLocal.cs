/*
 * Adds one progress per local jetpack dash; removing the handler before adding it means repeated
 * loads do not double count.
 */
using SYSALIN.Game;

public class PlayerMetricUseJetpackDashLocal : PlayerMetric
{
    public override void OnLoad()
    {
        PlayerEvents.OnJetpackDash -= OnJetpackDashLocal;
        PlayerEvents.OnJetpackDash += OnJetpackDashLocal;
    }

    public void OnJetpackDashLocal()
    {
        AddProgress(1);
    }

    public override void OnUnload()
    {
        PlayerEvents.OnJetpackDash -= OnJetpackDashLocal;
    }
}
