using System;
using Client.Ship.Actor;
using SYSALIN.Client.Player.Interactions;
using SYSALIN.Ship.Object;
using UnityEngine;

namespace SYSALIN.Ship.Hull
{
    /// <summary>
    /// The build box whose construct button was pressed for this hull: the hull keeps it (and the
    /// place asked for, if any) as its current module's box, turns its button and meshes to
    /// constructing or deconstructing, tells its listeners, and builds the box's module on its
    /// build socket.
    /// </summary>
    public partial class Hull
    {
        /// <summary>
        /// Raised with the box and the place on the hull (null for the hull's own socket) when a
        /// box asks to build.
        /// </summary>
        public event Action<BuildBox, Vector3?> BuildRequested;

        /// <summary>
        /// Raised with the current box when the hull's current module is taken down.
        /// </summary>
        public event Action<BuildBox> DeconstructRequested;

        public BuildBox CurrentBuildBox { get; private set; }

        public Vector3? CurrentBuildPosition { get; private set; }

        public void BuildBoxInteracted(BuildBox buildBox)
        {
            StartBuild(buildBox, null);
        }

        public void BuildBoxInteracted(BuildBox buildBox, Vector3 position)
        {
            StartBuild(buildBox, position);
        }

        /// <summary>
        /// Takes the current module down again: its box shows the deconstruction; without a
        /// current box there is nothing to take down.
        /// </summary>
        public void DeconstructCurrentHullModule()
        {
            var box = CurrentBuildBox;
            if (box == null)
            {
                return;
            }

            box.ButtonState = BuildBoxButtonState.VisibleAndDisabled;
            box.RenderState = BuildBoxRenderState.Deconstructing;
            DeconstructRequested?.Invoke(box);
        }

        private void StartBuild(BuildBox buildBox, Vector3? position)
        {
            if (buildBox == null)
            {
                return;
            }

            CurrentBuildBox = buildBox;
            CurrentBuildPosition = position;
            buildBox.ButtonState = BuildBoxButtonState.VisibleAndDisabled;
            buildBox.RenderState = BuildBoxRenderState.Constructing;
            BuildRequested?.Invoke(buildBox, position);

            // The box's module is built on the hull's build socket, and the box goes away.
            var socket = Sockets[(int)BuildMode.Build];
            var module = socket != null ? buildBox.BuildModule(socket) : null;
            if (module != null)
            {
                socket.SetModule(module);
                buildBox.Destroy(BuildBox.BuildBoxDestroyType.Construct);
            }
        }
    }
}
