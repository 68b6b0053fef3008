using System;
using UnityEngine;
using UnityEngine.UIElements;

/// <summary>
/// The red alert widget on the HUD: its element tree, whose parts light up as the ship is hit,
/// and the event told when the red alert goes on or off.
/// </summary>
public class RedAlertWidgetUI : MonoBehaviour
{
    public static event Action<bool> RedAlertStateUpdated;

    private static RedAlertWidgetUI s_Instance;

    public UIDocument document;

    public void Awake()
    {
        s_Instance = this;
        if (document == null)
        {
            document = GetComponent<UIDocument>();
        }
    }

    /// <summary>
    /// The root element of the widget; an empty element while no widget is up.
    /// </summary>
    public static VisualElement GetRoot()
    {
        if (s_Instance != null && s_Instance.document != null)
        {
            return s_Instance.document.rootVisualElement;
        }
        return new VisualElement();
    }
}
