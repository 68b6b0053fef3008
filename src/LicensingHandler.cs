using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SYSALIN.Input;
using Client.Player.Interactions;
using UI.Popup;
using UnityEngine;

public class LicensingHandler : MonoBehaviour, IShowCursorSource
{
    /// <summary>
    /// Popups for the privacy and licence prompts, each shown with its matching ContextInfo.
    /// </summary>
    public LinkPopupController GDPR;
    public LinkPopupController EULA;
    public ContextInfo EULAContext;
    public ContextInfo GDPRContext;

    public static LicensingHandler _instance;
    public static LicensingHandler Instance
    {
        [MethodImpl(MethodImplOptions.NoInlining)] get => _instance;
        [MethodImpl(MethodImplOptions.NoInlining)]set => _instance = value;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Awake()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public IEnumerator Start()
    {
        // Waits for the end of the first frame so the popups and other scene objects have finished
        // their own setup before the licence state is handled.
        yield return new WaitForEndOfFrame();

        HandleLicenseState();

        // Ends the coroutine after the single check; Start runs once per instance.
        yield break;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnDestroy()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ProbeLicenseState()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void HandleLicenseState()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void EULAAccepted()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void EULADeclined()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void GDPRAccepted()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void GDPRDeclined()
    {
    }
}
