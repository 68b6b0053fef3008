using UI.Core;

/// <summary>
/// The context tooltip of a mutator entry.
/// </summary>
public class MutatorTooltipVE : ContextInfoTooltipVE
{
    public const string MUTATOR_TOOLTIP_STYLE = "mutator-tooltip";

    public MutatorTooltipVE()
    {
        AddToClassList(MUTATOR_TOOLTIP_STYLE);
    }
}
