using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Runs work once a render component is switched on and has had a frame to set itself up.
/// </summary>
public static class RSToggleWrapper
{
    /// <summary>
    /// Calls the action on the frame after the component is (or becomes) active and enabled.
    /// </summary>
    public static void OnEnableNextFrame(MonoBehaviour component, Action action)
    {
        if (component == null || action == null)
            return;
        component.StartCoroutine(WaitForEnabled(component, action));
    }

    public static IEnumerator WaitForEnabled(MonoBehaviour component, Action action)
    {
        while (component != null && !component.isActiveAndEnabled)
            yield return null;
        yield return null;
        if (component != null)
            action();
    }
}
