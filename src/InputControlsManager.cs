using System.Collections.Generic;
using SYSALIN.Input;
using UnityEngine.InputSystem;

/// <summary>
/// Enables the game's own input action maps for the sources that ask for them, in the player's
/// input actions.
/// </summary>
public static class InputControlsManager
{
    private static readonly Dictionary<IInputActionMapRequest, ECustomInputActionMap> requests = new Dictionary<IInputActionMapRequest, ECustomInputActionMap>();

    public static IReadOnlyDictionary<IInputActionMapRequest, ECustomInputActionMap> Requests => requests;

    public static void EnableInputActionMaps(ECustomInputActionMap map, IInputActionMapRequest source)
    {
        requests[source] = map;
        FindMap(map)?.Enable();
    }

    /// <summary>
    /// Drops the source's request; its map is disabled when no other source still asks for it.
    /// </summary>
    public static void DisableInputActionMaps(IInputActionMapRequest source)
    {
        if (!requests.TryGetValue(source, out ECustomInputActionMap map))
            return;

        requests.Remove(source);
        if (!new List<ECustomInputActionMap>(requests.Values).Contains(map))
            FindMap(map)?.Disable();
    }

    private static InputActionMap FindMap(ECustomInputActionMap map)
    {
        InputActionAsset actions = InputManager.Instance != null && InputManager.Instance.PlayerInput != null
            ? InputManager.Instance.PlayerInput.actions
            : null;
        return actions != null ? actions.FindActionMap(map.ToString()) : null;
    }
}
