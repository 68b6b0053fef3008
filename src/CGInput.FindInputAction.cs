using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

public static partial class CGInput
{
    private static readonly List<InputActionMap> registeredMaps = new List<InputActionMap>();

    /// <summary>
    /// Adds an action map that FindInputAction searches, once.
    /// </summary>
    public static void RegisterActionMap(InputActionMap map)
    {
        if (map != null && !registeredMaps.Contains(map))
            registeredMaps.Add(map);
    }

    /// <summary>
    /// The first action found under any of the names ("Map/Action" or a bare action name), looked
    /// up in the player's input actions, then the registered maps, then the game's own maps; null
    /// when none exists, with a warning when <paramref name="warnIfMissing"/> is set.
    /// </summary>
    public static InputAction FindInputAction(bool warnIfMissing, params string[] names)
    {
        InputActionAsset playerActions = InputManager.Instance != null && InputManager.Instance.PlayerInput != null
            ? InputManager.Instance.PlayerInput.actions
            : null;

        foreach (string name in names)
        {
            if (string.IsNullOrEmpty(name))
                continue;

            InputAction action = playerActions != null ? playerActions.FindAction(name) : null;
            if (action != null)
                return action;

            foreach (InputActionMap map in SearchedMaps())
            {
                action = FindInMap(map, name);
                if (action != null)
                    return action;
            }
        }

        if (warnIfMissing)
            Debug.LogWarning($"No input action found for {string.Join(", ", names)}");
        return null;
    }

    private static IEnumerable<InputActionMap> SearchedMaps()
    {
        foreach (InputActionMap map in registeredMaps)
            yield return map;
        yield return Controls.GeneralUI.map;
        yield return Controls.InGameHud.map;
    }

    private static InputAction FindInMap(InputActionMap map, string name)
    {
        int slash = name.IndexOf('/');
        if (slash < 0)
            return map.FindAction(name);
        return map.name == name.Substring(0, slash) ? map.FindAction(name.Substring(slash + 1)) : null;
    }
}
