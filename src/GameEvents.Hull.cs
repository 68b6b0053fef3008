public static partial class GameEvents
{
    /// <summary>
    /// The name of the event raised when a build box on the player's hull starts folding out.
    /// </summary>
    public const string Player_Hull_Build_Box_Fold_Out_Started = "Player_Hull_Build_Box_Fold_Out_Started";
}
