/*
 * Shows hint cards stacked in the HUD, reusing hidden cards from a free list. Showing takes a free
 * card or builds one from the template, dims the card beneath, fills the new card and pushes it on
 * the stack. Hiding pulls every card showing that info out of the stack, returns them to the free
 * list and undims the new top. The hint-request event is hooked only while enabled. A click on any
 * card asks the hints controller to hide its hint.
 */
using System;
using System.Collections.Generic;
using Client.Player.Interactions;
using UI.HUD;
using UnityEngine;
using Opsive.Shared.Game;
using UnityEngine.UIElements;


public class HintDisplay : HUDElement
{
    public VisualTreeAsset HintTemplate;
    public UIDocument doc;
    public Stack<HintDisplayVE> activeVEs = new Stack<HintDisplayVE>();
    public List<HintDisplayVE> inactiveVEs = new List<HintDisplayVE>();

    // Classes
    public const string SHOWN_POSITION_NAME = "hint-slide-position__final";
    public const string LOW_OPACITY_NAME = "hint__low-opacity";

    public bool _showKeybind;

    public Action OnHideHintRequested;
    public void Start()
    {
        // Cards are built into this root lazily, starting from the first hint shown.
        container = doc.rootVisualElement;
    }

    public void OnDestroy()
    {
    }

    public override void OnEnable()
    {
        Events.CharacterEvents.PlayerHintRequested.Register(ShowHint);
    }

    public override void OnDisable()
    {
        Events.CharacterEvents.PlayerHintRequested.Unregister(ShowHint);
    }

    public void EnableUI(bool enable)
    {
        container.Visible(enable);
    }

    public static void RequestHideHint(ClickEvent evt)
    {
        HintsController.Instance?.RequestHideHint();
    }

    /// <summary>
    /// Shows a hint card for the info on top of the others, or hides the cards showing it.
    /// </summary>
    public void ShowHint(bool shouldShow, ContextInfo hintInfo)
    {
        if (!shouldShow)
        {
            // Cards are popped into a second stack and pushed back, so the remaining ones keep
            // their old order. For example, stack A,B,C with B matching leaves A,C with C on top.
            var kept = new Stack<HintDisplayVE>();
            while (activeVEs.Count > 0)
            {
                var ve = activeVEs.Pop();
                if (ve.Current == hintInfo)
                {
                    ve.RemoveFromClassList(SHOWN_POSITION_NAME);
                    ve.Hide();
                    inactiveVEs.Add(ve);
                }
                else
                {
                    kept.Push(ve);
                }
            }
            while (kept.Count > 0)
            {
                activeVEs.Push(kept.Pop());
            }
            if (activeVEs.Count > 0)
            {
                // Only the top card is undimmed; the cards below stay dimmed.
                activeVEs.Peek().RemoveFromClassList(LOW_OPACITY_NAME);
            }
            return;
        }

        // A null info is ignored when showing. When hiding, a null info matches cards whose
        // Current is null.
        if (hintInfo == null)
        {
            return;
        }
        // The bool result is not used; only the card handed out matters.
        HintIsInActiveQueue(hintInfo, out HintDisplayVE newActiveVE);
        if (activeVEs.Count > 0)
        {
            activeVEs.Peek().AddToClassList(LOW_OPACITY_NAME);
        }
        newActiveVE.style.display = DisplayStyle.Flex;
        newActiveVE.Show(hintInfo);
        newActiveVE.AddToClassList(SHOWN_POSITION_NAME);
        activeVEs.Push(newActiveVE);
    }

    /// <summary>
    /// Builds a hidden hint card from the template into the container, its parts found by name
    /// and a click on it asking to hide the hint.
    /// </summary>
    public void CreateInactiveVE()
    {
        var ve = HintTemplate.CloneTree().Q<HintDisplayVE>();
        ve.header = ve.Q<Label>("header");
        ve.body = ve.Q<Label>("body");
        ve.subTitle = ve.Q<Label>("subTitle");
        ve.icon = ve.Q<VisualElement>("icon");
        ve.RegisterCallback<ClickEvent>(RequestHideHint);
        ve.Hide();
        container.Add(ve);
        inactiveVEs.Add(ve);
    }


    public bool HintIsInActiveQueue(ContextInfo hintInfo, out HintDisplayVE newActiveVE)
    {
        HintDisplayVE newInactiveVE;
        if (inactiveVEs.Count > 0)
        {
            newInactiveVE = inactiveVEs[0];
            inactiveVEs.RemoveAt(0);
        }
        else
        {
            CreateInactiveVE();

            newInactiveVE = inactiveVEs[0];
            inactiveVEs.RemoveAt(0);
        }
        newActiveVE = newInactiveVE;
        return false;
    }

    public void SetKeybindsVisibility(bool showKeybind)
    {
        _showKeybind = showKeybind;
    }
}
