using SYSALIN.Client.Player.Interactions.Build;
using UnityEngine;

namespace SYSALIN.Ship.Object
{
    public partial class BuildBox
    {
        /// <summary>
        /// Why a build box went away.
        /// </summary>
        public enum BuildBoxDestroyType
        {
            /// <summary>
            /// Its module was built from it.
            /// </summary>
            Construct,
            Deconstruct,
        }

        private ItemView _itemViewInstance;
        private bool _destroyRequested;

        /// <summary>
        /// Which module the box holds and where it goes; unset until the box is told.
        /// </summary>
        public readonly TypeIdValue TypeId = new TypeIdValue();

        /// <summary>
        /// How heavy the box is to carry; a box that starts building weighs nothing.
        /// </summary>
        public float Weight { get; set; } = 1f;

        /// <summary>
        /// The box as an item in the world, made on first use.
        /// </summary>
        public ItemView _itemView => _itemViewInstance ??= new ItemView(this);

        /// <summary>
        /// The way the box went away, once <see cref="Destroy(BuildBoxDestroyType)"/> was called.
        /// </summary>
        public BuildBoxDestroyType? DestroyType { get; private set; }

        /// <summary>
        /// A new, empty build box in the scene.
        /// </summary>
        public static BuildBox GetNewBuildBox()
        {
            return new GameObject("BuildBox").AddComponent<BuildBox>();
        }

        /// <summary>
        /// Destroys the box for the reason given; later calls do nothing.
        /// </summary>
        public void Destroy(BuildBoxDestroyType destroyType)
        {
            if (_destroyRequested)
            {
                return;
            }

            _destroyRequested = true;
            DestroyType = destroyType;
            _itemView.NetworkDestroy();
        }
    }
}
