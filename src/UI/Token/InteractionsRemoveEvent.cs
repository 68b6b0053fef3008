namespace UI.Token
{
    /// <summary>
    /// Asks the interaction prompt to drop the interactions it offers.
    /// </summary>
    public class InteractionsRemoveEvent
    {
    }
}
