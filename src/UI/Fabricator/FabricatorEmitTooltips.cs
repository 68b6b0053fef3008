using Gameplay.Terminals;
using UnityEngine.UIElements;

namespace UI.Fabricator
{
    /// <summary>
    /// A hint shown over the terminal that one of the fabricator's actions is ready; clicking it
    /// emits it, which sends the terminal's screen to the view of that action, and closes it.
    /// </summary>
    public abstract class FabricatorEmitTooltip : VisualElement
    {
        public const string EMIT_TOOLTIP_CLASS = "fabricator-emit-tooltip";

        public FabricatorTerminal Terminal;

        protected FabricatorEmitTooltip(FabricatorTerminal terminal)
        {
            Terminal = terminal;
            AddToClassList(EMIT_TOOLTIP_CLASS);
            RegisterCallback<ClickEvent>(_ =>
            {
                Emit();
                RemoveFromHierarchy();
            });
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
