/*
 * Upper-cases the text of Label elements under this element and keeps it upper-cased as the text
 * changes, skipping any label that has the DONT_CAPITALIZE class. Init hooks Setup to
 * AttachToPanelEvent. Setup passes each descendant Label to SetupLabel, which registers two
 * ChangeEvent<string> handlers per label. Each handler delegate is stored in a dictionary keyed by
 * the label, so that registering again first unregisters the earlier delegate.
 */
using System.Collections.Generic;
using UnityEngine.UIElements;

public partial class LabelCapitalizer : VisualElement
{
    public const string DONT_CAPITALIZE = "label_capitalizer_dont";

    /// <summary>
    /// Holds the exact delegate registered on each label, because UnregisterCallback needs that
    /// same instance. After unregistering, the entry is set to null rather than removed.
    /// </summary>
    public Dictionary<TextElement, EventCallback<ChangeEvent<string>>> _capitalizeCallbacks = new Dictionary<TextElement, EventCallback<ChangeEvent<string>>>();
    public Dictionary<TextElement, EventCallback<ChangeEvent<string>>> _updateCallbacks = new Dictionary<TextElement, EventCallback<ChangeEvent<string>>>();

    public void Setup(AttachToPanelEvent evt)
    {
        // Other handlers for this attach event on this element do not run after this one.
        evt.StopImmediatePropagation();

        Label[] texts = this.Query<Label>().ToList().ToArray();

        for (int i = 0; i < texts.Length; i++)
        {
            Label text = texts[i];
            SetupLabel(text);
        }
    }

    public void Init()
    {
        RegisterCallback<AttachToPanelEvent>(Setup);
    }

    public void SetCapitalizeRegister(TextElement label, bool state)
    {
        if (_capitalizeCallbacks.ContainsKey(label) && _capitalizeCallbacks[label] != null)
        {
            label.UnregisterCallback(_capitalizeCallbacks[label], TrickleDown.TrickleDown);
            _capitalizeCallbacks[label] = null;
        }

        if (state)
        {
            // Capitalizes once right away, because the registered handler fires only on later text
            // changes. The blank event is fine here because CapitalizeLabel never reads it.
            CapitalizeLabel(new ChangeEvent<string>(), label);

            _capitalizeCallbacks[label] = e => CapitalizeLabel(e, label);
            label.RegisterCallback(_capitalizeCallbacks[label], TrickleDown.TrickleDown);
        }
    }

    public void SetUpdateRegister(TextElement label, bool state)
    {
        if (_updateCallbacks.ContainsKey(label) && _updateCallbacks[label] != null)
        {
            label.UnregisterCallback(_updateCallbacks[label], TrickleDown.TrickleDown);
            _updateCallbacks[label] = null;
        }

        if (state)
        {
            ListenForUpdate(new ChangeEvent<string>(), label);

            _updateCallbacks[label] = e => ListenForUpdate(e, label);
            label.RegisterCallback(_updateCallbacks[label], TrickleDown.TrickleDown);
        }
    }

    public void CapitalizeLabel(ChangeEvent<string> evt, TextElement label)
    {
        // The class is checked on every change. Adding it later stops further upper-casing but
        // does not restore text that was already changed.
        if (!label.ClassListContains(DONT_CAPITALIZE))
        {
            label.text = label.text.ToUpper();
            label.MarkDirtyRepaint();
        }
    }

    public void ListenForUpdate(ChangeEvent<string> evt, TextElement label)
    {
        if (!label.ClassListContains(DONT_CAPITALIZE))
        {
            label.RemoveFromClassList(DONT_CAPITALIZE);
        }
    }

    /// <summary>
    /// Can also be called on its own for labels added after attach. Both registers replace any
    /// earlier handler, so calling it twice leaves one handler of each kind.
    /// </summary>
    public void SetupLabel(TextElement label)
    {
        SetCapitalizeRegister(label, true);
        SetUpdateRegister(label, true);
    }
}
