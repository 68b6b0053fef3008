/*
 * Turns a referenced ChangeResponsiveBool into UnityEvents. Start resolves it through the member
 * reference and fires the event for its current value once. It then subscribes OnChange, so each
 * later change fires OnEnabled for true or OnDisabled for false.
 */
using UnityEngine;

/// <summary>
/// This simply calls events when a bool is enabled or disabled.
/// You can set UnityEvents in the inspector.
/// Custom classes can inherit from this to have a better integration.
/// </summary>
public class ChangeResponsiveBoolEvent : MonoBehaviour
{
    public MemberReference<ChangeResponsiveBool> ChangeResponsiveBool;
    public UnityEngine.Events.UnityEvent OnEnabled;
    public UnityEngine.Events.UnityEvent OnDisabled;

    public void Start()
    {
        var responsiveBool = ChangeResponsiveBool.RetrieveAttribute();

        if (responsiveBool == null)
        {
            // If the reference can't be resolved, none of the events ever fire.
            Debug.LogWarning("Failed to assign registered ChangeResponsiveBool");
            return;
        }

        OnChange(responsiveBool.Value);
        responsiveBool.OnChange += OnChange;
    }

    public void OnChange(bool obj)
    {
        if (obj)
            OnEnabled?.Invoke();
        else
            OnDisabled?.Invoke();
    }
}
