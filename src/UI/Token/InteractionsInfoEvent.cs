namespace UI.Token
{
    /// <summary>
    /// Asks the interaction prompt to show the help of the named context, e.g. "perk-tree".
    /// </summary>
    public class InteractionsInfoEvent
    {
        public readonly string Context;

        public InteractionsInfoEvent(string context)
        {
            Context = context;
        }
    }
}
