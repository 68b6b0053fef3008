using System;
using SYSALIN.Ship.Object;

/// <summary>
/// The local on-foot character as a lifeform: whether this client drives it, its oxygen, and
/// the changes of its oxygen deposit and radiation.
/// </summary>
public class FpsLifeformPawn
{
    /// <summary>
    /// Whether this client drives the character.
    /// </summary>
    public bool IsLocalAuthority;

    /// <summary>
    /// The character's oxygen as a fraction of the most it holds, 0 to 1.
    /// </summary>
    public float RelativeOxygen = 1f;

    public event Action<ILifeform, float> eventLifeFormOxygenDepositChanged;

    public event Action<ILifeform, float> eventLifeFormIrradiationChanged;

    /// <summary>
    /// Tells the listeners the lifeform's oxygen deposit changed to the value.
    /// </summary>
    public void OnOxygenDepositChanged(ILifeform lifeform, float oxygenDeposit)
    {
        eventLifeFormOxygenDepositChanged?.Invoke(lifeform, oxygenDeposit);
    }

    /// <summary>
    /// Tells the listeners the lifeform's radiation changed to the value.
    /// </summary>
    public void OnIrradiationChanged(ILifeform lifeform, float irradiation)
    {
        eventLifeFormIrradiationChanged?.Invoke(lifeform, irradiation);
    }
}
