using System;
using UnityEngine;

/// <summary>
/// The main menu scene's controller: the transform that the menu camera moves, and the panel
/// that is open.
/// </summary>
public class MainMenuController : MonoBehaviour
{
    public static MainMenuController Instance { get; private set; }

    [SerializeField] public Transform _controllerTransform;

    /// <summary>
    /// The panel open now; null before the first OpenMenu.
    /// </summary>
    public PanelName? OpenPanel { get; private set; }

    public event Action<PanelName> OnMenuOpened;

    public void Awake()
    {
        Instance = this;
        if (_controllerTransform == null)
            _controllerTransform = transform;
    }

    public void OnDestroy()
    {
        if (Instance == this)
            Instance = null;
    }

    public void OpenMenu(PanelName panel)
    {
        OpenPanel = panel;
        OnMenuOpened?.Invoke(panel);
    }
}
