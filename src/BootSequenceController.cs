/*
 * Drives the boot screen. Start looks up the queue, offline and banned panels, waits for
 * GameManager to initialize, subscribes to main-menu, authentication and queue events, shows the
 * main menu at once and applies the current platform availability. An authentication failure sets
 * a flag. Entering the main menu while still unauthenticated after a failure then joins the server
 * queue, and a later success leaves it. The queue panel is shown or hidden with the "boot-hidden"
 * class, and a scheduled item animates the waiting dots. OnDestroy drops the event subscriptions
 * and the availability handler.
 */
using UnityEngine;
using SYSALIN.Network;
using TMPro;
using System.Collections;
using System;
using SYSALIN.GameLoopStateMachine;
using SYSALIN.Client;
using UnityEngine.PlayerLoop;
using UnityEngine.UIElements;
using Unity.Services.Core;
using UnityEngine.Localization.Settings;
using UnityEngine.Localization;
using System.Linq;
using PlatformSystem;

public class BootSequenceController : ToolClasses.Singleton<BootSequenceController>
{
    /// <summary>
    /// Holds the event subscriptions made in Start so that OnDestroy can remove them together.
    /// </summary>
    public readonly AutoUnsubscribeCollection _listeners = new AutoUnsubscribeCollection();

    [SerializeField]
    public UnityEngine.Localization.LocalizedStringTable localizationData;

    public UIDocument _doc;
    public VisualElement _queuePanel;
    public VisualElement _offlinePanel;
    public VisualElement _bannedPanel;
    public Label _queueMessage;
    public Label _tallyMessage;
    public Label _dots;

    /// <summary>
    /// Created on the first SetDotsState(true), then only paused and resumed after that.
    /// </summary>
    public IVisualElementScheduledItem _dotsAnimator;

    /// <summary>
    /// Set by AuthenticateFailed and read by OnMainMenuEnter to decide whether to join the queue.
    /// </summary>
    public bool _authenticateHadFailed = false;

    /// <summary>
    /// USS class that hides a boot panel. Adding it hides the panel and removing it shows the
    /// panel.
    /// </summary>
    public const string HIDDEN = "boot-hidden";

    /// <summary>
    /// Unity runs an IEnumerator Start as a coroutine. The element lookups come before the first
    /// yield, so they are ready before any handler below can fire.
    /// </summary>
    public IEnumerator Start()
    {
        _doc = GetComponent<UIDocument>();
        _queuePanel = _doc.rootVisualElement.Q("QueuePanel");
        _offlinePanel = _doc.rootVisualElement.Q("OfflinePanel");

        _bannedPanel = _doc.rootVisualElement.Q("BannedPanel");

        _queueMessage = _queuePanel.Q<Label>("Status");
        _tallyMessage = _queuePanel.Q<Label>("Tally");
        _dots = _queuePanel.Q<Label>("Dots");

        // The subscriptions are made only after initialization finishes, so events raised during
        // it are not seen here.
        yield return GameManager.Singleton.Initialize();


        // subscribe to state changes
        _listeners.Subscribe(() => GameManager.Singleton.OnMainMenuEnter, OnMainMenuEnter);
        _listeners.Subscribe(() => BootstrapManager.SingleInstance.OnAuthenticateSuccess, AuthenticateSuccess);
        _listeners.Subscribe(() => BootstrapManager.SingleInstance.OnAuthenticateFailed, AuthenticateFailed);
        _listeners.Subscribe(() => QueueController.Singleton.OnQueueStateChanged, QueueStateChanged);

        // Show the main menu even we haven't finished authenticating yet
        GameManager.Singleton.ShowMainMenu();

        // Add the DLC UI
        InteractableManager.Instance.AddManagedPromptToHashSet(InteractablePromptNames.DlcNewText);

        // Show the not available UI or allow play based on platform status.
        PlatformSystem.PlatformManager.Instance.AvailabilityUpdated += OnPlatformAvailabilityUpdated;
        Debug.Log($"[PlatformManager] Availability status: {PlatformManager.Instance.IsPlatformAvailable}");
        // Called directly once so the current status applies without waiting for the next
        // AvailabilityUpdated event.
        OnPlatformAvailabilityUpdated(PlatformManager.Instance.IsPlatformAvailable);
    }

    public void OnMainMenuEnter()
    {

        // Runs only when authentication has not succeeded and a failure has already been reported.
        if (BootstrapManager.SingleInstance.authenticationState != BootstrapManager.AuthenticationState.Success && _authenticateHadFailed)
        {
            // Marks the queue join so that AuthenticateSuccess later leaves the queue.
            BootstrapManager.SingleInstance.tryingToJoinQueue = true;

            // Shows the panel with the queue error text until the server sends real queue state.
            QueueStateChanged(false);

            QueueController.Singleton.InitServer();
        }
    }

    public void OnPlatformAvailabilityUpdated(bool platformAvailable)
    {
        Debug.Log($"{nameof(BootSequenceController)}: OnPlatformAvailabilityUpdated {platformAvailable}.");
        // Enables the offline panel while the platform is unavailable. SetEnabled changes the
        // enabled state, not the display.
        _offlinePanel.SetEnabled(!platformAvailable);
    }

    #region Boot UI Request Responses

    // The three states about authentication, success and failed are managed by BootstrapManager. If BootstrapManager is not available on initial startup, make sure it doesn't throw an error. 
    public void AuthenticateSuccess()
    {
        Debug.Log($"{nameof(BootSequenceController)}: AuthenticateSuccess.");

        // remove panel
        _queuePanel.AddToClassList(HIDDEN);

        if (BootstrapManager.SingleInstance == null)
        {
            return;
        }

        // drop queue
        if (BootstrapManager.SingleInstance.tryingToJoinQueue)
        {
            // Leaves only a queue this controller asked to join, then sets BootstrapManager's
            // static _isShutdown flag.
            QueueController.Singleton.LeaveQueue();
            BootstrapManager.SingleInstance.tryingToJoinQueue = false;
            BootstrapManager._isShutdown = true;
        }
    }

    public void AuthenticateFailed()
    {
        Debug.Log($"{nameof(BootSequenceController)}: AuthenticateFailed.");
        _authenticateHadFailed = true;
        // The banned panel is enabled only if QueueController reports a ban.
        _bannedPanel.SetEnabled(QueueController.Singleton.IsBanned);

        // In the reconnect case the flag is cleared first, the queue is left, and the panel is
        // shown with the dots stopped.
        if (BootstrapManager.SingleInstance != null && BootstrapManager.SingleInstance.needsPhotonReconnect)
        {
            BootstrapManager.SingleInstance.needsPhotonReconnect = false;
            QueueController.Singleton.LeaveQueue();
            SetDotsState(false);
            _queuePanel.RemoveFromClassList(HIDDEN);
        }


        // The banned UI coroutine starts on every failure, whether or not a reconnect was needed.
        StartCoroutine(QueueController.Singleton.ShowBannedUI());
    }

    // In the event of some bug or failed response from the server, this can return to keep the scene from getting stuck. The user will need to restart the game at this point.
    public void WaitingForGameStart()
    {
        // Stops the dots and shows the queue panel without changing its text.
        SetDotsState(false);
        _queuePanel.RemoveFromClassList(HIDDEN);
    }

    #endregion



    public void QueueStateChanged(bool inQueue)
    {
        Debug.Log($"{nameof(BootSequenceController)}: Queue State Changed {inQueue}");

        // populate server stats
        if (inQueue)
        {
            // {total} is active users plus queue length. Example: position 4, 90 playing and 10
            // queued give "4" and "100".
            ServerStatistics stats = QueueController.Singleton.stats;
            _queueMessage.text = string.Concat
            (
                LocalizationSettings.StringDatabase.GetLocalizedString(localizationData, "BootSequence.QueueMessage"),
                " ",
                LocalizationSettings.StringDatabase.GetLocalizedString(localizationData, "BootSequence.QueuePosition")
                .Replace("{position}", stats.QueuePosition.ToString())
                .Replace("{total}", (stats.ActiveUserCount + stats.QueueLength).ToString())

            );

            // Builds the server totals line from the localized heading plus the queue length and
            // active user count.
            _tallyMessage.text = string.Concat
            (
                LocalizationSettings.StringDatabase.GetLocalizedString(localizationData, "BootSequence.ServerTotals"),
                "\tJoining: ", stats.QueueLength,
                "  Playing: ", stats.ActiveUserCount
            );

            // While the queue is open, the countdown is appended and the dots animate. Otherwise
            // the full-server note is appended and the dots stop.
            if (stats.QueueEnabled)
            {
                _tallyMessage.text += string.Concat
                (
                    "\t\tQueue closes before rolling on in ",
                    stats.SecondsUntilQueueDisabled.ToString(),
                    " seconds."
                );

                SetDotsState(true);
            }
            else
            {
                _tallyMessage.text += "\t\tMaximum number of players reached. Please wait until some players leave the game.";

                SetDotsState(false);
            }

            _queuePanel.RemoveFromClassList(HIDDEN);
        }
        else // if not in queue, assume reason is error
        {
            _queueMessage.text = LocalizationSettings.StringDatabase.GetLocalizedString(localizationData, "BootSequence.QueueError");
            _queuePanel.RemoveFromClassList(HIDDEN);
        }
    }

    public void SetDotsState(bool state)
    {
        if (state)
        {
            if (_dotsAnimator == null)
            {
                // Fires AnimateQueueMessageDots on the root's scheduler and repeats it every 300
                // ms.
                _dotsAnimator = _doc.rootVisualElement.schedule.Execute(AnimateQueueMessageDots);
                _dotsAnimator.Every(300);
            }
            else
            {
                _dotsAnimator.Resume();
            }
             
            _dots.visible = true;
        }  
        else 
        {
            if(_dotsAnimator != null)
                _dotsAnimator.Pause();
            _dots.visible = false;   
        }
    }

    public void AnimateQueueMessageDots()
    {
        // The localized string must have at least three characters, or the indexing below throws.
        string dots = LocalizationSettings.StringDatabase.GetLocalizedString(localizationData, "BootSequence.QueueDots");

        // cycle dot state
        if      (_dots.text.Length == 0) _dots.text = $"{dots[0]}";
        else if (_dots.text.Length == 1) _dots.text = $"{dots[0]}{dots[1]}";
        else if (_dots.text.Length == 2) _dots.text = $"{dots[0]}{dots[1]}{dots[2]}";
        else if (_dots.text.Length == 3) _dots.text = $"";
    }

    public void OnDestroy()
    {
        _listeners.UnsubscribeAll();
        UnsubscibePlatformAvailabilityEvent();
    }

    public void UnsubscibePlatformAvailabilityEvent()
    {
        // The availability handler is removed only while the platform manager still exists.
        if(PlatformSystem.PlatformManager.Instance != null)
        {
            PlatformSystem.PlatformManager.Instance.AvailabilityUpdated -= OnPlatformAvailabilityUpdated;
        }
    }
}
