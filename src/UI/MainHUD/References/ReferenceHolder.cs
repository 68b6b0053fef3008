using SYSALIN.Client.Player;
using UnityEngine;

/// <summary>
/// The local on-foot player's pieces that the HUD reads, held in one place: the character,
/// its event handler, its interaction modes, its lifeform, its gravity, its shuttle controls,
/// its movement and the ship it belongs to. Each is set by what makes it and read back as set.
/// </summary>
public class ReferenceHolder
{
    private static ReferenceHolder _instance;

    public static ReferenceHolder Instance => _instance ??= new ReferenceHolder();

    /// <summary>
    /// The local character's object; null before it spawns.
    /// </summary>
    public GameObject playerCharacterBase;

    /// <summary>
    /// The local character's event handler; null before the character spawns.
    /// </summary>
    public PlayerEventHandler playerEventHandler;

    /// <summary>
    /// The local player's interaction modes.
    /// </summary>
    public LocalPlayerInteractionState interactionModeManager = new LocalPlayerInteractionState();

    /// <summary>
    /// The local character as a lifeform: its oxygen and radiation.
    /// </summary>
    public FpsLifeformPawn fpsLifeformPawn = new FpsLifeformPawn();

    /// <summary>
    /// Whether the local character stands in a gravity zone.
    /// </summary>
    public GravityZoneTracker gravity = new GravityZoneTracker();

    /// <summary>
    /// The local player's shuttle and jetpack controls; null when there are none.
    /// </summary>
    public SpaceShuttleController spaceShuttleController;

    /// <summary>
    /// The local character's movement.
    /// </summary>
    public FpsPlayerReference player = new FpsPlayerReference();

    /// <summary>
    /// The world the local player is in: their ship.
    /// </summary>
    public PlanetDataManager planetDataManager = new PlanetDataManager();
}
