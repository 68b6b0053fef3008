using System;
using UnityEngine;

/// <summary>
/// The root of the menu panels. hideAllPanelEvent asks every panel to hide, naming the panel the
/// request comes from (None when it comes from no panel).
/// </summary>
public class RootCanvas : MonoBehaviour
{
    public static Action<PanelType> hideAllPanelEvent = panel => { };
}
