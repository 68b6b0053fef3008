/*
 * Wraps a socket element's Icon, Header and Body children together with a tooltip manipulator
 * attached by Of. Both Show overloads copy header and body text from their argument, or blank them
 * and add the "fabricator-socket-empty" class when given null. Only the ContextInfo overload
 * records showingContext; the view-model overload resets it to null.
 */
using Client;
using Sirenix.OdinInspector;
using Client.Player.Interactions;
using UI.Core;
using UnityEngine.UIElements;
using SYSALIN.Client.Player.Interactions;

/// <summary>
/// Display information for user when placing something in a socket
/// </summary>
public class GenericContextInfoDisplayer
{
    public VisualElement icon;
    public Label header;
    public Label body;

    public ContextInfo showingContext;

    public TooltipManipulatorBase<ContextInfoTooltipVE, ContextHoverData> tooltipManipulator;

    public void Show(ContextInfo c)
    {
        showingContext = c;

        if (c == null)
        {
            icon.AddToClassList("fabricator-socket-empty");
            header.text = "";
            body.text = "";
        }
        else
        {
            body.text = c.BodyText;
            header.text = c.HeaderText;
            icon.RemoveFromClassList("fabricator-socket-empty");
        }
    }
    
    public void Show(ContextInfoViewModel context)
    {
        // Clearing showingContext here means a displayer fed a view model reports no context.
        showingContext = null;

        if (context == null)
        {
            icon.AddToClassList("fabricator-socket-empty");
            header.text = "";
            body.text = "";
        }
        else
        {
            body.text = context.Body;
            header.text = context.Header;
            icon.RemoveFromClassList("fabricator-socket-empty");
        }
    }

    /// <summary>
    /// The displayer over a socket element of the layout: its "Icon", "Header" and "Body" children,
    /// with a tooltip on the element.
    /// </summary>
    public static GenericContextInfoDisplayer Of(VisualElement element)
    {
        var displayer = new GenericContextInfoDisplayer
        {
            icon = element.Q<VisualElement>("Icon"),
            header = element.Q<Label>("Header"),
            body = element.Q<Label>("Body"),
            tooltipManipulator = new TooltipManipulatorBase<ContextInfoTooltipVE, ContextHoverData>()
        };
        // The tabs subscribe to this manipulator's OnInfoModified event to rerun their checks.
        element.AddManipulator(displayer.tooltipManipulator);
        return displayer;
    }
}
