using System.Linq;
using SYSALIN.Game.Missions;
using UnityEngine.UIElements;

/// <summary>
/// The roots the missions' health bars go under and the highlighted display now shown.
/// </summary>
public partial class MissionListUIController
{
    public VisualElement _friendlyHPBars;
    public VisualElement _enemyHPBars;

    /// <summary>
    /// Root of the friendly health bars in the HUD document (the element "friendly-hp-bars").
    /// </summary>
    public VisualElement friendlyHPBars => _friendlyHPBars ??= HudRoot()?.Q<VisualElement>("friendly-hp-bars");

    /// <summary>
    /// Root of the enemy health bars in the HUD document (the element "enemy-hp-bars").
    /// </summary>
    public VisualElement enemyHPBars => _enemyHPBars ??= HudRoot()?.Q<VisualElement>("enemy-hp-bars");

    /// <summary>
    /// Highlighted display of the most recently listed mission, or null with none listed.
    /// </summary>
    public EmphasizedUIElementsDisplay emphasizedDisplay => missionViews.Values.LastOrDefault()?.emphasizedDisplay;

    /// <summary>
    /// Refreshes the HUD for a behaviour whose state changed without a final result: its entry's
    /// health bars are made while it is active and removed otherwise.
    /// </summary>
    public void UpdateHUDState(MissionBehaviour missionBeh)
    {
        foreach (var view in missionViews.Values)
        {
            MissionDisplay display = view.missionDisplay;
            if (display == null || !display.missionBehs.ContainsKey(missionBeh)) continue;

            if (missionBeh.currentState.HasFlag(MissionPhase.Active))
                display.BehaviourStart(missionBeh);
            else
                display.BehaviourEnd(missionBeh);
        }
    }

    public VisualElement HudRoot()
    {
        if (doc == null) doc = GetComponent<UIDocument>();
        return doc != null ? doc.rootVisualElement : null;
    }
}
