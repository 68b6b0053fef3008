using System;
using UnityEngine.UIElements;

public partial class FocusCallbackVE
{
    /// <summary>
    /// The element whose focus this follows, with the elements before and after it in its row.
    /// </summary>
    public VisualElement Target;
    public VisualElement[] Before = new VisualElement[0];
    public VisualElement[] After = new VisualElement[0];

    /// <summary>
    /// Called when focus leaves the row.
    /// </summary>
    public Action OnLeftRow;

    public FocusCallbackVE()
    {
    }

    public FocusCallbackVE(VisualElement target, VisualElement[] before, VisualElement[] after, Action onLeftRow = null)
    {
        Target = target;
        Before = before ?? new VisualElement[0];
        After = after ?? new VisualElement[0];
        OnLeftRow = onLeftRow;
        target?.RegisterCallback<FocusOutEvent>(OnTargetFocusOut);
    }

    private void OnTargetFocusOut(FocusOutEvent evt)
    {
        if (!InRow(evt.relatedTarget as VisualElement))
            OnLeftRow?.Invoke();
    }

    private bool InRow(VisualElement element)
    {
        if (element == null)
            return false;
        if (element == Target)
            return true;
        return Array.IndexOf(Before, element) >= 0 || Array.IndexOf(After, element) >= 0;
    }

    /// <summary>
    /// Orders the row's tab focus from left to right: the elements before, the target, the
    /// elements after.
    /// </summary>
    public void LeftToRight()
    {
        int index = 0;
        foreach (VisualElement element in Before)
        {
            if (element != null)
                element.tabIndex = index++;
        }
        if (Target != null)
            Target.tabIndex = index++;
        foreach (VisualElement element in After)
        {
            if (element != null)
                element.tabIndex = index++;
        }
    }
}
