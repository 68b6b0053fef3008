using SYSALIN.Client;
using SYSALIN.Game;
using SYSALIN.Game.Player;
using SYSALIN.GameLoopStateMachine;

/// <summary>
/// GameManager's view of the game being played: the local player, the players by actor number,
/// the running session and the state the game loop is in.
/// </summary>
public partial class GameManager
{
    public static GameManager instance => Instance;

    /// <summary>
    /// The game loop's state machine.
    /// </summary>
    public GameStateMachine StateMachine => GameStateMachine.Instance;

    /// <summary>
    /// True while this client plays in a networked room rather than offline.
    /// </summary>
    public static bool IsPhotonMultiplayerGame => Photon.Pun.PhotonNetwork.InRoom && !Photon.Pun.PhotonNetwork.OfflineMode;

    /// <summary>
    /// Set while a scene is being left or the application quits, so objects that go away with it
    /// skip their reset.
    /// </summary>
    public static bool ExitingScene { get; set; }

    /// <summary>
    /// The local player; null before one has spawned.
    /// </summary>
    public LocalPlayer LocalPlayer => LocalPlayer.Instance;

    /// <summary>
    /// The session being played; null outside a game.
    /// </summary>
    public GameSession CurrentGame => ClientState.GameSession;

    /// <summary>
    /// The session as the analytics report it: where it is and its id.
    /// </summary>
    public GameSession CurrentScenario => CurrentGame;

    /// <summary>
    /// The state the game loop is in; null before the state machine exists.
    /// </summary>
    public IState CurrentState => GameStateMachine.Instance != null ? GameStateMachine.Instance.CurrentState : null;

    /// <summary>
    /// Finds the player of the given actor number in the running game.
    /// </summary>
    public static bool GetPlayer(int actorNumber, out Player player)
    {
        player = ClientGame.Current != null ? ClientGame.Current.GetPlayer(actorNumber) : null;
        return player != null;
    }

    /// <summary>
    /// The value the player's profile gives the stat for this item; the profile keeps no
    /// per-item stats, so it is the default.
    /// </summary>
    public float GetProfileStatWithDefault(object item, string statName, float defaultValue)
    {
        return defaultValue;
    }

    public void OnApplicationQuit()
    {
        ExitingScene = true;
    }
}
