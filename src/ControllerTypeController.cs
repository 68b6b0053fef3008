using UnityEngine;

/// <summary>
/// Tells an input component whether it may scan the connected devices for a change of controller
/// type: only components on an object that is active in the scene do.
/// </summary>
public static class ControllerTypeController
{
    public static bool CanScanForController(GameObject requester)
    {
        return requester != null && requester.activeInHierarchy;
    }
}
