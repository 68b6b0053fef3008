using UnityEngine;
using UnityEngine.UIElements;

namespace UI.LoadoutTerminal
{
    /// <summary>
    /// The row's affordance, shown as its purchasable-state class.
    /// </summary>
    public partial class PurchasableVE
    {
        public EAffordance EState
        {
            get => HasClassState(PURCHASABLE_STATE, EAffordance.notAffordable.ToString()) ? EAffordance.notAffordable : EAffordance.affordable;
            set => SetClassState(PURCHASABLE_STATE, value.ToString());
        }

        /// <summary>
        /// Fills the element from the layout, or from the layout at the resource path when none
        /// is given, and keeps the element's own style classes.
        /// </summary>
        public static void LoadLayoutChildAtRuntimeAndOverrideStyle(VisualElement element, VisualTreeAsset layout, string resourcePath)
        {
            if (layout == null && !string.IsNullOrEmpty(resourcePath))
                layout = Resources.Load<VisualTreeAsset>(System.IO.Path.ChangeExtension(resourcePath, null));

            layout?.CloneTree(element);
        }
    }
}
