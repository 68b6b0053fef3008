using System;
using System.Collections.Generic;
using UnityEngine.InputSystem;

/// <summary>
/// The controls settings: the input maps the player can pick, each under its id.
/// </summary>
public class ControlsManager2
{
    private static ControlsManager2 _instance;

    public static ControlsManager2 Instance => _instance ??= new ControlsManager2();

    /// <summary>
    /// The input maps by id.
    /// </summary>
    public InputMapLookup idLookup = new InputMapLookup();

    /// <summary>
    /// Input maps kept under their ids.
    /// </summary>
    public class InputMapLookup
    {
        public Dictionary<Guid, InputActionMap> dic = new Dictionary<Guid, InputActionMap>();

        public bool TryGet(Guid id, out InputActionMap map)
        {
            return dic.TryGetValue(id, out map);
        }
    }
}
