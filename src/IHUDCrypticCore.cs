using Sirenix.OdinInspector;
using UnityEngine;

/// <summary>
/// A HUD view that shows one connected cryptic core.
/// </summary>
public interface IHUDCrypticCore
{
    /// <summary>
    /// Source of the texts applied by ApplyCrypticInfo.
    /// </summary>
    public HUD_CrypticInfo CrypticInfo { get; }

    /// <summary>
    /// Should be called by CrypticCore on every core when the core is shut down.
    /// </summary>
    public void Deactivate();

    /// <summary>
    /// Should be called when a cryptic core connects to the HUD Core view.
    /// </summary>
    /// <param name="core">The cryptic core that connects to this HUD</param>
    public void Activate(CrypticCore core);

    /// <summary>
    /// Should apply info from the connected core.
    /// </summary>
    public void ApplyCrypticInfo();
}
