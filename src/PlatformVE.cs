/*
 * Waits for the platform manager to initialize its services, then starts authentication only when
 * at least one auth method is available.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UIElements;
using System.Collections.Generic;
using PlatformSystem;

public class PlatformVE : VisualElement
{
    public IEnumerator SetupAfterServicesInit()
    {
        // Wait for Platform Manager to init all services
        yield return PlatformManager.Instance.Init();

        var authModule = PlatformManager.Instance.Auth;

        if (authModule.HasAnyAuthMethods)
        {
            authModule.Authenticate();
        }
    }
}
