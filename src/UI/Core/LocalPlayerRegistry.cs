using UnityEngine;
using UnityEngine.UIElements;

namespace UI.Core
{
    /// <summary>
    /// The local player's UI services, found from anywhere in the UI: the element that holds the
    /// player's exclusive (modal) UI.
    /// </summary>
    public class LocalPlayerRegistry
    {
        /// <summary>
        /// Where the local player's exclusive UI lives.
        /// </summary>
        public class UIContext
        {
            public VisualElement ExclusiveUIRoot;

            /// <summary>
            /// The exclusive UI root; the root of the scene's first UI document when none was set.
            /// </summary>
            public VisualElement GetExclusiveUIRoot()
            {
                if (ExclusiveUIRoot != null)
                {
                    return ExclusiveUIRoot;
                }

                var document = Object.FindObjectOfType<UIDocument>();
                return document != null ? document.rootVisualElement : null;
            }
        }

        private static LocalPlayerRegistry _local;

        public readonly UIContext UIContextProvider = new UIContext();

        public static LocalPlayerRegistry Find()
        {
            return _local ??= new LocalPlayerRegistry();
        }
    }
}
