/*
 * Base for the fabricator's tabs: holds the action button, progress bar and error label, and
 * forwards each button click to whatever OnActionRequested holds at that moment. OnEnter needs
 * root to be set; it resolves the elements and creates a fill schedule on the button that grows
 * the bar about 30 times a second, plus a stop schedule that pauses filling and resets it.
 * Subclasses choose ProcessDuration and OnActionRequested per item.
 */
using System;
using UnityEngine.UIElements;
using System.Collections.Generic;
using Client;
using UI.Core;
using UI.LoadoutTerminal;

public abstract class FabricatorActionTab : IDisposable
{
    public const string ERROR = "fabricator-process-error";

    /// <summary>
    /// Called when the Action button is clicked
    /// </summary>
    public Action OnActionRequested;

    public Button actionButton;
    public VisualElement root;
    public VisualElement progressBar;
    public Label errorLabel;

    public List<string> errors;

    public float ProcessDuration;
    public float currentBarFill = 0;
    public IVisualElementScheduledItem fillSchedule, stopSchedule;
    public FabricatorData data;

    #region Socket Changes

    public abstract void SocketChanged(PurchasableItem item);

    /// <summary>
    /// When we are dealing with several fabricator modes, we need to cancel the current one if we are trying to do something else at the same time
    /// </summary>
    public virtual void SecondaryInteraction()
    {
        OnActionRequested = null;
        fillSchedule.Pause();
        stopSchedule.Pause();
        ChangedWorking(false);
    }

    public virtual void Dispose()
    {
        fillSchedule?.Pause();
        stopSchedule?.Pause();
    }

    #endregion

    /// <summary>
    /// Opens the tab, setting up the root and initializing any Intialization procedure that should occur when initially opening the terminal.
    /// </summary>
    public virtual void OnEnter()
    {
        actionButton ??= root.Q<Button>("BTN_Action");
        progressBar ??= root.Q<VisualElement>("ProgressBar");
        errorLabel ??= root.Q<Label>("ErrorLabel");
        errors ??= new List<string>();
        // The lambda reads OnActionRequested when clicked, so subclasses can swap or clear it
        // later; each OnEnter adds one more click handler.
        actionButton.clicked += () => OnActionRequested?.Invoke();

        ChangedWorking(false);

        OnActionRequested = null;
        actionButton.SetEnabled(true);

        // Each tick of roughly 33 ms adds 100 / (ProcessDuration × 30) percent: a duration of 10
        // adds about 0.33, reaching 100 after 300 ticks, about ten seconds.
        fillSchedule =
            actionButton.schedule.Execute(() => SetProgress(currentBarFill + (100 / (ProcessDuration * 30)))).Every(1000 / 30);
        stopSchedule = actionButton.schedule.Execute(StopProgressAnimation);
    }

    #region Universal Methods

    public void DisplayError(string message, string uss)
    {
        if (message == "")
        {
            return;
        }
        
        root.AddToClassList(ERROR);
        errorLabel.text = message;

        errorLabel.AddToClassList(uss);
        errorLabel.AddToClassList("fabricator-error-displayed");
    }

    public void HideError(string message, string uss)
    {
        root.RemoveFromClassList(ERROR);

        // The text is cleared only while it still shows this message, so a different message
        // stays.
        if (!message.Equals("") && errorLabel.text.Equals(message))
            errorLabel.text = "";

        errorLabel.RemoveFromClassList(uss);
        errorLabel.RemoveFromClassList("fabricator-error-displayed");
    }

    public void ChangedWorking(bool working)
    {
        if (working)
        {
            progressBar.AddToClassList("processing-Active");
            return;
        }

        // Pausing keeps currentBarFill, so a later resume continues from the same width.
        fillSchedule?.Pause();
        progressBar.RemoveFromClassList("processing-Active");
    }

    public void AnimateProgressBar()
    {
        fillSchedule.Resume();
        ChangedWorking(true);
    }

    public void StopProgressAnimation()
    {
        fillSchedule.Pause();
        SetProgress(0);
    }

    public void SetProgress(float fillValue)
    {
        currentBarFill = fillValue;
        progressBar.style.width = Length.Percent(fillValue);

        // At 100 percent the stop schedule runs 100 ms later, pausing the fill and setting the
        // width back to 0.
        if (fillValue >= 100)
        {
            stopSchedule.ExecuteLater(100);
        }
    }

    #endregion
}
