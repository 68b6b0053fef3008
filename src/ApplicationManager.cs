using System;

/// <summary>
/// Where the application stands in its loop.
/// </summary>
public enum ApplicationState
{
    Menu,
    Hub,
    Mission,
    Tally
}

/// <summary>
/// The application's loop: menu, hub, mission and tally, then back to the hub. The network room
/// is on this machine, so a change of state needs no room transition.
/// </summary>
public class ApplicationManager
{
    public static ApplicationManager Instance { get; } = new ApplicationManager();

    public ApplicationState CurrentState { get; private set; } = ApplicationState.Menu;

    /// <summary>
    /// The state that follows the current one.
    /// </summary>
    public ApplicationState NextApplicationState
    {
        get
        {
            switch (CurrentState)
            {
                case ApplicationState.Menu:
                    return ApplicationState.Hub;
                case ApplicationState.Hub:
                    return ApplicationState.Mission;
                case ApplicationState.Mission:
                    return ApplicationState.Tally;
                default:
                    return ApplicationState.Hub;
            }
        }
    }

    /// <summary>
    /// True while the players are being moved to another network room.
    /// </summary>
    public bool NetworkRoomTransition { get; private set; }

    public event Action<ApplicationState> StateChanged;

    /// <summary>
    /// Moves to <paramref name="state"/>; <paramref name="transitionRoom"/> asks for the players
    /// to move to the state's room, which on this machine completes at once.
    /// </summary>
    public void SetState(ApplicationState state, bool transitionRoom)
    {
        NetworkRoomTransition = transitionRoom;
        CurrentState = state;
        StateChanged?.Invoke(state);
        NetworkRoomTransition = false;
    }

    /// <summary>
    /// Goes back to the game from the tally: to the hub when <paramref name="forceHub"/> is set,
    /// else to the next mission.
    /// </summary>
    public void RequestReturnToGame(bool forceHub)
    {
        SetState(forceHub ? ApplicationState.Hub : ApplicationState.Mission, true);
    }
}
