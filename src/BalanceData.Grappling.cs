/// <summary>
/// Balance values of the grappling hook.
/// </summary>
public static partial class BalanceData
{
    /// <summary>True once the balance values have been set from the game's balance data.</summary>
    public static bool IsReady;

    /// <summary>Seconds a grappling-hook projectile flies before it counts as impacted.</summary>
    public static float GrabLifetime;

    /// <summary>How far off the line of sight the grapple still holds.</summary>
    public static float GrappleLOSAssist;

    /// <summary>The Photon interest group of the class-ability projectiles.</summary>
    public const byte CLASS_ABILITY_PUN_GROUP = 2;
}
