using Client.Player.Interactions;

namespace UI.Token
{
    /// <summary>
    /// Asks the interaction prompt to offer these interactions.
    /// </summary>
    public class InteractionsAddEvent
    {
        public readonly InteractionInfo[] Interactions;

        public InteractionsAddEvent(InteractionInfo[] interactions)
        {
            Interactions = interactions;
        }
    }
}
