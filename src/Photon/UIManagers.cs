using System;
using UnityEngine;

/// <summary>
/// The game's UI as a whole, which can be hidden (when the room closes for this version).
/// </summary>
public class UIManagers : MonoBehaviour
{
    public static UIManagers Instance => MonoSingleton<UIManagers>.Instance;

    public bool UIHidden { get; private set; }

    public event Action<bool> OnUIHiddenChanged;

    public void HideUI() => SetHidden(true);

    public void ShowUI() => SetHidden(false);

    private void SetHidden(bool hidden)
    {
        UIHidden = hidden;
        OnUIHiddenChanged?.Invoke(hidden);
    }
}
