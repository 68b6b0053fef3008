using UnityEngine;
using UnityEngine.UIElements;

namespace UI
{
    /// <summary>
    /// The local player's UI services, found from anywhere in the UI: the element that holds the
    /// player's exclusive (modal) UI, and the local player's inventory and view once it spawned.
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

        /// <summary>
        /// How the local player looks around: ViewRotation is the rotation of its view (the
        /// main camera, else the player's own).
        /// </summary>
        public class PlayerMovement
        {
            public Quaternion ViewRotation
            {
                get
                {
                    var camera = Camera.main;
                    if (camera != null)
                        return camera.transform.rotation;
                    var player = SYSALIN.Game.Player.LocalPlayer.Instance;
                    return player != null ? player.transform.rotation : Quaternion.identity;
                }
            }
        }

        private static LocalPlayerRegistry _local;

        public readonly UIContext UIContextProvider = new UIContext();

        public readonly PlayerMovement Movement = new PlayerMovement();

        /// <summary>
        /// The character inventory of the local player; null (false) until it has one.
        /// </summary>
        public Opsive.UltimateCharacterController.Inventory.InventoryBase Inventory
        {
            get
            {
                var player = SYSALIN.Game.Player.LocalPlayer.Instance;
                return player != null ? player.GetComponentInChildren<Opsive.UltimateCharacterController.Inventory.InventoryBase>() : null;
            }
        }

        public static LocalPlayerRegistry Find()
        {
            return _local ??= new LocalPlayerRegistry();
        }

        /// <summary>
        /// The registry, and whether the local player has spawned yet.
        /// </summary>
        public static bool Find(out LocalPlayerRegistry local)
        {
            local = Find();
            return SYSALIN.Game.Player.LocalPlayer.Instance != null;
        }
    }
}
