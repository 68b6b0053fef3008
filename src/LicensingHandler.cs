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
        Instance = this;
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
        CursorUtility.ShowCursor(this, false);
        if (Instance == this)
        {
            Instance = null;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    /// <summary>
    /// Whether the player has accepted the current versions of both the licence and the privacy
    /// terms.
    /// </summary>
    public bool ProbeLicenseState()
    {
        var data = SYSALIN.Profile.PlayerProfile.PlayerData;
        return data.EULAVersionAccepted >= EULA.Version && data.GDPRVersionAccepted >= GDPR.Version;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    /// <summary>
    /// Asks for the licence first, then the privacy terms, each while the version the player
    /// accepted is older than the popup's; the cursor shows while either is asked.
    /// </summary>
    public void HandleLicenseState()
    {
        var data = SYSALIN.Profile.PlayerProfile.PlayerData;
        bool asking = !ProbeLicenseState();
        CursorUtility.ShowCursor(this, asking);
        AnalyticsManager.Instance.AllowDataCollection = data.GDPRVersionAccepted >= GDPR.Version;
        if (data.EULAVersionAccepted < EULA.Version)
        {
            EULA.Show(EULAContext, EULAAccepted, EULADeclined);
        }
        else if (data.GDPRVersionAccepted < GDPR.Version)
        {
            GDPR.Show(GDPRContext, GDPRAccepted, GDPRDeclined);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void EULAAccepted()
    {
        SYSALIN.Profile.PlayerProfile.PlayerData.EULAVersionAccepted = EULA.Version;
        SYSALIN.Profile.PlayerProfileLocalSave.SavePlayerProfileData(SYSALIN.Profile.PlayerProfile.PlayerData);
        HandleLicenseState();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    /// <summary>
    /// The game is not played without the licence.
    /// </summary>
    public void EULADeclined()
    {
        Application.Quit();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void GDPRAccepted()
    {
        SYSALIN.Profile.PlayerProfile.PlayerData.GDPRVersionAccepted = GDPR.Version;
        SYSALIN.Profile.PlayerProfileLocalSave.SavePlayerProfileData(SYSALIN.Profile.PlayerProfile.PlayerData);
        AnalyticsManager.Instance.AllowDataCollection = true;
        HandleLicenseState();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    /// <summary>
    /// The game goes on without collecting the player's data; the terms are asked again next time.
    /// </summary>
    public void GDPRDeclined()
    {
        AnalyticsManager.Instance.AllowDataCollection = false;
        CursorUtility.ShowCursor(this, false);
    }
}
