using UnityEngine.UIElements;

namespace UI.Core
{
    /// <summary>
    /// An element that sets itself up each time it is attached to a panel, and again whenever its
    /// owner calls InvokeSetup after giving it new data. Subclasses find their parts in OnSetup.
    /// </summary>
    public class SetupableVE : VisualElement
    {
        public new class UxmlFactory : UxmlFactory<SetupableVE, UxmlTraits> { }

        public SetupableVE()
        {
            RegisterCallback<AttachToPanelEvent>(_ => InvokeSetup());
        }

        public void InvokeSetup()
        {
            OnSetup();
        }

        public virtual void OnSetup()
        {
        }
    }
}
