using System;
using Client.Player.Interactions;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The interaction context the player is in (what they are using or looking at); raises
    /// OnContextChange when it changes.
    /// </summary>
    public class PlayerInteractions
    {
        public ContextInfo Context { get; private set; }

        public event Action<ContextInfo> OnContextChange;

        public void SetContext(ContextInfo context)
        {
            if (Context == context)
                return;
            Context = context;
            OnContextChange?.Invoke(context);
        }
    }
}
