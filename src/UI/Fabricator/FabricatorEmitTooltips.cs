using Gameplay.Terminals;

namespace UI.Fabricator
{
    /// <summary>
    /// A hint that one of the fabricator's actions is ready; emitting it sends the terminal's
    /// screen to the view of that action.
    /// </summary>
    public abstract class FabricatorEmitTooltip
    {
        public FabricatorTerminal Terminal;

        protected FabricatorEmitTooltip(FabricatorTerminal terminal)
        {
            Terminal = terminal;
        }

        public abstract TerminalScreen.EScreen Screen { get; }

        public void Emit()
        {
            if (Terminal != null && Terminal.screen != null)
                Terminal.screen.EmitScreenTriggered(0, Screen);
        }
    }

    public class EmitCartTooltip : FabricatorEmitTooltip
    {
        public EmitCartTooltip(FabricatorTerminal terminal) : base(terminal)
        {
        }

        public override TerminalScreen.EScreen Screen => TerminalScreen.EScreen.Cart;
    }

    public class EmitInscribeTooltip : FabricatorEmitTooltip
    {
        public EmitInscribeTooltip(FabricatorTerminal terminal) : base(terminal)
        {
        }

        public override TerminalScreen.EScreen Screen => TerminalScreen.EScreen.Checkout;
    }

    public class EmitRecycleTooltip : FabricatorEmitTooltip
    {
        public EmitRecycleTooltip(FabricatorTerminal terminal) : base(terminal)
        {
        }

        public override TerminalScreen.EScreen Screen => TerminalScreen.EScreen.Excavatory;
    }
}
