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
    }

    public void ShowHint(bool shouldShow, ContextInfo hintInfo)
    {
    }

    public void CreateInactiveVE()
    {
    }


    /// <summary>
    /// Always returns false; it still takes one element out of the inactive list and hands it back
    /// through the out value.
    /// </summary>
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
            // Expects CreateInactiveVE to add at least one element to inactiveVEs; if it does not,
            // the next line throws.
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
