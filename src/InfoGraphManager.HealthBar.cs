using System;
using SYSALIN.Space;
using UnityEngine.UIElements;

/// <summary>
/// Making an orbit object's health bar from a template.
/// </summary>
public static partial class InfoGraphManager
{
    /// <summary>
    /// Instantiates the health bar template under the root and binds it to the orbit object's
    /// health, maximum health, invulnerability and destruction. showInvulnerability keeps the
    /// shield element in step; startHidden leaves the bar without its "hp-visible" class.
    /// labelVisible, when given, decides for each label of the bar whether it is shown.
    /// </summary>
    public static OrbitObjectHPBarUIUpdater CreateAndAttachOrbitObjectHealthBar(VisualTreeAsset healthBarPrefab, VisualElement root, OrbitObject orbitObject, bool showInvulnerability, bool startHidden, Func<Label, bool> labelVisible = null)
    {
        TemplateContainer bar = healthBarPrefab != null ? healthBarPrefab.Instantiate() : new TemplateContainer();
        root?.Add(bar);

        var updater = new OrbitObjectHPBarUIUpdater
        {
            TrackedOrbitObject = orbitObject,
            healthBarVE = bar,
            healthBarProgressBar = bar.Q<ProgressBar>(),
            healthBarContainer = bar.Q<VisualElement>(className: "hp-container") ?? bar,
            invulnerableShield = bar.Q<VisualElement>(className: "hp-invulnerable") ?? new VisualElement()
        };

        if (startHidden) bar.RemoveFromClassList("hp-visible");
        else bar.AddToClassList("hp-visible");

        if (labelVisible != null)
        {
            bar.Query<Label>().ForEach(label => label.style.display = labelVisible(label) ? DisplayStyle.Flex : DisplayStyle.None);
        }

        if (orbitObject == null) return updater;

        if (updater.healthBarProgressBar != null) updater.SetBarValues();
        orbitObject.maxHealthChanged += updater.UpdateHPBar;
        orbitObject.HitPointsChanged += updater.UpdateHPBar;
        orbitObject.OnDestroyed += updater.Destroyed;
        if (showInvulnerability)
        {
            orbitObject.invulnerableChanged += updater.OnInvulnerabilityChanged;
            updater.OnInvulnerabilityChanged();
        }
        return updater;
    }
}
