/// <summary>
/// Tuning values the player character code shares: passive healing, the health perk, and the
/// timings of its warnings and character states.
/// </summary>
public static partial class Constants
{
    /// <summary>Seconds between two passive healing ticks.</summary>
    public const float cHealthPassiveTickSeconds = 1f;

    /// <summary>Health restored by each passive healing tick.</summary>
    public const int cPassiveHealingPerTick = 1;

    /// <summary>Seconds without damage before passive healing starts again.</summary>
    public const float cHealthAutomaticHealingStartDuration = 5f;

    /// <summary>The perk that adds a share of missing health to each passive healing tick.</summary>
    public const string cHealthAbilityPerk = "HealthAbilityPerk";

    /// <summary>Seconds before a temperature warning sound may play again.</summary>
    public const float cTemperatureSfxDelay = 10f;

    /// <summary>The share of full thrust and of full turning a ship keeps in cruise mode.</summary>
    public const float PROPULSION_SPEED_CRUISE_MODE = 1f;
    public const float TURN_SPEED_CRUISE_MODE = 1f;

    /// <summary>The character state a player is in while working the return monitoring system.</summary>
    public const string k_ReturnMonitoringSystem_Ob = "ReturnMonitoringSystem";
}
