using UnityEngine.InputSystem;

public static partial class CGInput
{
    /// <summary>
    /// The click action: the player's own when their actions have one, else the game's UI map's.
    /// </summary>
    public static InputAction Click => FindInputAction(false, "UI/Click", "Click") ?? Controls.GeneralUI.map.AddAction("Click");
}
