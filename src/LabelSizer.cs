/*
 * Sizes the fonts of labels found under its parent in proportion to its own height and to a float
 * setting, clamped to MinSize..MaxSize. AddLabels wraps each tagged label in a DynamicLabel that
 * stores the ratio of its font size to the sizer's height. If layout is not yet resolved, the
 * ratio is taken on the label's first CustomStyleResolvedEvent. UpdateLabelSize turns ratio,
 * height and setting into a pixel size. Sizes are recomputed when _settingValue notifies a
 * subscribed handler, or when ModifierScale or ForceAddDynamicClass change while the sizer has a
 * parent. Setup chooses the handler from CustomInit and DoNotListenToSettings.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UIElements;

public partial class LabelSizer : VisualElement, IDisposable
{
    public static LabelSizer AddLabelSizerAtRuntime(VisualElement parent, int minSize = 12, int maxSize = 21)
    {
        LabelSizer labelSize = new LabelSizer();
        labelSize.MinSize = minSize;
        labelSize.MaxSize = maxSize;
        // Uses the pixel bounds as the setting range too. With the defaults 12..21, a setting of
        // 21 gives a factor of 1 and a setting of 12 gives a factor of 0. All of this runs before
        // parent.Add, so the parent-dependent setter branches are skipped.
        labelSize.CustomSettings(minSize, maxSize);
        parent.Add(labelSize);

        return labelSize;
    }

    public class UxmlTraits : VisualElement.UxmlTraits
    {
        public UxmlIntAttributeDescription MinSize = new UxmlIntAttributeDescription { name = "min-size", defaultValue = 12 };
        public UxmlIntAttributeDescription MaxSize = new UxmlIntAttributeDescription { name = "max-size", defaultValue = 21 };
        public UxmlFloatAttributeDescription ModifierScale = new UxmlFloatAttributeDescription { name = "modifier-scale", defaultValue = 1f };
        public UxmlBoolAttributeDescription ParentOnly = new UxmlBoolAttributeDescription { name = "parent-only" };
        public UxmlBoolAttributeDescription ForceAddDynamicClass = new UxmlBoolAttributeDescription { name = "force-add-dynamic-class" };
        public UxmlBoolAttributeDescription DoNotUnsubscribeOnDetach = new UxmlBoolAttributeDescription { name = "do-not-unsubscribe-on-detach" };
        public UxmlBoolAttributeDescription DoNotListenToSettings = new UxmlBoolAttributeDescription { name = "do-not-listen-to-settings" };

        /// <summary>
        /// Order matters: ParentOnly's setter turns ForceAddDynamicClass on, but the next line
        /// overwrites it with the attribute value.
        /// </summary>
        public override void Init(VisualElement ve, IUxmlAttributes bag, CreationContext cc)
        {
            base.Init(ve, bag, cc);
            LabelSizer labelSizer = (LabelSizer)ve;
            labelSizer.MinSize = MinSize.GetValueFromBag(bag, cc);
            labelSizer.MaxSize = MaxSize.GetValueFromBag(bag, cc);
            labelSizer.ModifierScale = ModifierScale.GetValueFromBag(bag, cc);
            labelSizer.ParentOnly = ParentOnly.GetValueFromBag(bag, cc);
            labelSizer.ForceAddDynamicClass = ForceAddDynamicClass.GetValueFromBag(bag, cc);
            labelSizer.DoNotUnsubscribeOnDetach = DoNotUnsubscribeOnDetach.GetValueFromBag(bag, cc);
            labelSizer.DoNotListenToSettings = DoNotListenToSettings.GetValueFromBag(bag, cc);
        }
    }

    public const string DYNAMIC_SIZE_TAG = "ui-text-size__dynamic";

    public partial class DynamicLabel
    {
        /// <summary>
        /// A ratio of font size to sizer height, not a pixel size. If it comes out as 0, MaxSize is
        /// used in its place.
        /// </summary>
        public float OriginalSize;
        public bool Ready = false;
        public readonly Label Label;
        public readonly LabelSizer _sizer;

        public void CustomStyleResolvedEvent(CustomStyleResolvedEvent e)
        {
            if (!Ready)
            {
                // The Ready flag means the ratio is captured only once, on the first resolved
                // style.
                e.StopImmediatePropagation();
                Label.UnregisterCallback<CustomStyleResolvedEvent>(CustomStyleResolvedEvent);

                // Example: a font size of 14 with a sizer height of 70 gives a ratio of 0.2.
                OriginalSize = Label.resolvedStyle.fontSize / _sizer.localBound.height;
                OriginalSize = OriginalSize == 0 ? _sizer.MaxSize : OriginalSize;

                Ready = true;
                _sizer.UpdateLabelSize(this);
            }
        }

        public void DetachedEvent(DetachFromPanelEvent evt)
        {
            // Detaching any one tracked label unsubscribes the sizer's setting handlers, which
            // stops updates for every label it tracks.
            if (!_sizer.DoNotUnsubscribeOnDetach)
            {
                evt.StopImmediatePropagation();

                _sizer._settingValue.Unsubscribe(_sizer.SettingUpdated);
                _sizer._settingValue.Unsubscribe(_sizer.CustomSettingUpdated);
            }
        }
    }

    /// <summary>
    /// Keyed by Label so that each label is wrapped once. Only ClearLabels removes entries.
    /// </summary>
    public Dictionary<Label, DynamicLabel> _dynamicLabels = new Dictionary<Label, DynamicLabel>();

    public int _minSize, _maxSize;
    public float _modifierScale;

    public EventVariable<float> _settingValue = new EventVariable<float>(0f);
    public float _minSettingValue, _maxSettingValue, _defaultSettingValue;

    public bool _parentOnly, _forceAddDynamicClass, _doNotUnsubscribeOnDetach, _doNotListenToSettings;

    public int MinSize
    {
        get => _minSize;
        // Keeps min <= max. Setting MinSize to 25 while max is 21 raises max to 25. The MaxSize
        // setter below lowers min in the same way.
        set
        {
            _minSize = value;

            if (_maxSize < _minSize)
            {
                _maxSize = _minSize;
            }
        }
    }

    public int MaxSize
    {
        get => _maxSize;
        set
        {
            _maxSize = value;

            if (_minSize > _maxSize)
            {
                _minSize = _maxSize;
            }
        }
    }

    public float ModifierScale
    {
        get => _modifierScale;
        set
        {
            _modifierScale = value;

            if (parent != null)
            {
                UpdateLabelSizes(_settingValue.Value);
            }
        }
    }

    public bool ParentOnly
    {
        get => _parentOnly;
        set
        {
            _parentOnly = value;

            if (value)
            {
                ForceAddDynamicClass = true;
            }
        }
    }

    public bool ForceAddDynamicClass
    {
        get => _forceAddDynamicClass;
        set
        {
            _forceAddDynamicClass = value;

            // Once the sizer is in the hierarchy, this rescans the parent's subtree and tags this
            // element's own Label children. If ParentOnly is set, it removes the other children,
            // and i-- keeps the next child from being skipped after the list shifts.
            if (parent != null)
            {
                AddLabels(parent, value);

                for (int i = 0; i < childCount; i++)
                {
                    if (ForceAddDynamicClass && this[i] is Label)
                    {
                        Label label = (Label)this[i];
                        label.AddToClassList(DYNAMIC_SIZE_TAG);
                    }
                    else if (ParentOnly)
                    {
                        this[i].RemoveFromHierarchy();
                        i--;
                    }
                }

                UpdateLabelSizes(_settingValue.Value);
            }
        }
    }

    public bool DoNotUnsubscribeOnDetach
    {
        get => _doNotUnsubscribeOnDetach;
        set
        {
            _doNotUnsubscribeOnDetach = value;
        }
    }

    public bool DoNotListenToSettings
    {
        get => _doNotListenToSettings;
        set
        {
            _doNotListenToSettings = value;
        }
    }

    public bool CustomInit;

    /// <summary>
    /// Each branch removes any earlier subscription of its handler before adding it, so repeated
    /// attaches keep a single subscription. Both the CustomInit and DoNotListenToSettings paths use
    /// the fixed range; only the last path takes its range from a FloatSetting.
    /// </summary>
    public void Setup(AttachToPanelEvent evt)
    {
        if (CustomInit)
        {
            _settingValue.Unsubscribe(CustomSettingUpdated);
            _settingValue.Subscribe(CustomSettingUpdated);
        }
        else if (DoNotListenToSettings)
        {
            _settingValue.Unsubscribe(CustomSettingUpdated);
            _settingValue.Subscribe(CustomSettingUpdated);
        }
        else
        {
            _settingValue.Unsubscribe(SettingUpdated);
            _settingValue.Subscribe(SettingUpdated);
        }
    }

    public void VerifyMaxSize()
    {
        // Caps MaxSize at the floored resolved height. For example, a height of 18.7 with a max of
        // 21 sets the max to 18, and the MaxSize setter also pulls MinSize down if needed.
        float labelHeight = resolvedStyle.height;

        if (labelHeight < MaxSize)
        {
            MaxSize = (int)Math.Floor(labelHeight);
        }
    }

    public void AddLabels(VisualElement from, bool forceAddDynamicClass)
    {
        from.Query<Label>().ForEach(label =>
        {
            // Amounts to "forced, or already tagged": untagged labels are skipped unless
            // forceAddDynamicClass is true.
            if ((forceAddDynamicClass && !label.ClassListContains(DYNAMIC_SIZE_TAG)) || label.ClassListContains(DYNAMIC_SIZE_TAG))
            {
                label.AddToClassList(DYNAMIC_SIZE_TAG);

                if (!_dynamicLabels.ContainsKey(label))
                {
                    DynamicLabel dLabel = new DynamicLabel(label, this);
                    dLabel.OriginalSize = label.resolvedStyle.fontSize / localBound.height;
                    dLabel.Ready = false;

                    // The ratio computed above holds only once layout is resolved. Otherwise it is
                    // recomputed when the label's style resolves.
                    if (resolvedStyle.height > 0)
                    {
                        dLabel.Ready = true;
                        dLabel.OriginalSize = dLabel.OriginalSize == 0 ? MaxSize : dLabel.OriginalSize;

                        UpdateLabelSize(dLabel);
                    }
                    else
                    {
                        label.RegisterCallback<CustomStyleResolvedEvent>(dLabel.CustomStyleResolvedEvent, TrickleDown.TrickleDown);
                    }

                    // Removing the handler before adding it leaves a single detach handler on the
                    // label.
                    label.UnregisterCallback<DetachFromPanelEvent>(dLabel.DetachedEvent, TrickleDown.NoTrickleDown);
                    label.RegisterCallback<DetachFromPanelEvent>(dLabel.DetachedEvent, TrickleDown.NoTrickleDown);
                    _dynamicLabels[label] = dLabel;
                }
            }
        });
    }

    public void ClearLabels()
    {
        // Only the style-resolved callbacks are unregistered here; detach handlers stay on the
        // labels.
        foreach (KeyValuePair<Label, DynamicLabel> kvp in _dynamicLabels)
        {
            kvp.Key.UnregisterCallback<CustomStyleResolvedEvent>(kvp.Value.CustomStyleResolvedEvent);
        }

        _dynamicLabels.Clear();
    }

    public void UpdateLabelSizes(float f)
    {
        foreach (KeyValuePair<Label, DynamicLabel> kvp in _dynamicLabels)
        {
            if (kvp.Value.Ready)
            {
                UpdateLabelSize(kvp.Value);
            }
        }
    }

    public void UpdateLabelSize(DynamicLabel dynamicLabel)
    {
        // Example: a height of 70 and a ratio of 0.2 give 14. A setting of 16.5 in the range
        // 12..21 gives a factor of 0.5, and with a scale of 1 that makes 7. Floored to 7, it is
        // then clamped up to 12.
        float labelHeight = localBound.height;
        float fontSize = labelHeight * dynamicLabel.OriginalSize;
        fontSize *= ((_settingValue.Value - _minSettingValue) / (_maxSettingValue - _minSettingValue)) * _modifierScale;
        int size = (int)Math.Floor(fontSize);
        size = Math.Max(_minSize, Math.Min(_maxSize, size));
        dynamicLabel.Label.style.fontSize = size;
    }

    public void SettingUpdated(FloatSetting floatSetting)
    {
        // Takes the range from the FloatSetting before rescaling, so the factor uses its min and
        // max.
        _minSettingValue = floatSetting.MinValue;
        _maxSettingValue = floatSetting.MaxValue;
        _defaultSettingValue = floatSetting.defaultValue;
        UpdateLabelSizes(floatSetting.currentValue);
    }

    public void CustomSettings(float minSetting, float maxSetting)
    {
        // Switches from SettingUpdated to CustomSettingUpdated with a fixed range. CustomInit
        // keeps Setup on this path on later attaches.
        _settingValue.Unsubscribe(SettingUpdated);

        _minSettingValue = minSetting;
        _maxSettingValue = maxSetting;

        CustomInit = true;
        _settingValue.Unsubscribe(CustomSettingUpdated);
        _settingValue.Subscribe(CustomSettingUpdated);
    }

    public void CustomSettingUpdated(float newValue)
    {
        UpdateLabelSizes(_settingValue.Value);
    }

    public void Dispose()
    {
        ClearLabels();
    }
}
