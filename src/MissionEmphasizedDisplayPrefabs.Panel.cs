using System;
using System.Collections.Generic;
using SYSALIN.Game.Missions;
using SYSALIN.Space;
using UnityEngine.UIElements;

/// <summary>
/// The highlighted panel's template, its health labels and the hook that makes a health bar.
/// </summary>
public partial class MissionEmphasizedDisplayPrefabs
{
    /// <summary>
    /// Template of the holder the highlighted panel is built in.
    /// </summary>
    public VisualTreeAsset emphasizedHolder;

    /// <summary>
    /// Labels that show a target's health as text.
    /// </summary>
    [NonSerialized] public List<Label> healthLabels = new List<Label>();

    /// <summary>
    /// Makes a health bar from the template for the target of the behaviour; set by the mission
    /// list to the latest mission display.
    /// </summary>
    [NonSerialized] public Action<VisualTreeAsset, OrbitObject, MissionBehaviour> OnHealthBarAdded;
}
