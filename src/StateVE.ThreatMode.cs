using Gameplay.Ship.VoidJump;

public partial class StateVE
{
    public const string PostJumpClass = "post-jump";

    /// <summary>
    /// Shows the mode of the jump state: its network state as the main state, and whether the
    /// ship has just arrived from a jump.
    /// </summary>
    public void UpdateMode(VoidJumpState state, VoidJumpState.JumpState jumpState)
    {
        SetState(state.getNetworkState.ToString());
        EnableInClassList(PostJumpClass, jumpState.HasFlag(VoidJumpState.JumpState.PostJump));
    }
}
