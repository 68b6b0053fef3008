using System;
using System.Collections.Generic;
using Client.Ship.Actor;

namespace SYSALIN.Ship.Object
{
    /// <summary>
    /// What the box's actor shows: the target it builds for, the construct button's and the
    /// meshes' states (each raising its event when it changes), the highlight and laser flags, and
    /// the ids of the construction effects that run on it.
    /// </summary>
    public partial class BuildBox
    {
        private BuildBoxButtonState _buttonState = BuildBoxButtonState.Hidden;
        private BuildBoxRenderState _renderState = BuildBoxRenderState.Normal;
        private readonly List<int> _constructingEffectIds = new List<int>();

        public event Action<BuildBoxButtonState> OnButtonStateChanged;
        public event Action<BuildBoxRenderState> OnRenderStateChanged;

        /// <summary>
        /// What the box builds for: a <see cref="SYSALIN.Ship.Hull.Hull"/>, or a
        /// <see cref="ShipPositionInfo"/> (a place on a hull part); null while it has none.
        /// </summary>
        public object Target { get; set; }

        /// <summary>
        /// Whether the player looks at the box now.
        /// </summary>
        public bool Highlighted { get; set; }

        /// <summary>
        /// Whether the construct button is pressed by laser rather than by hand.
        /// </summary>
        public bool HasLaser { get; set; }

        public BuildBoxButtonState ButtonState
        {
            get => _buttonState;
            set
            {
                if (_buttonState == value)
                {
                    return;
                }

                _buttonState = value;
                OnButtonStateChanged?.Invoke(value);
            }
        }

        public BuildBoxRenderState RenderState
        {
            get => _renderState;
            set
            {
                if (_renderState == value)
                {
                    return;
                }

                _renderState = value;
                OnRenderStateChanged?.Invoke(value);
            }
        }

        /// <summary>
        /// A copy of the ids of the construction effects running on the box, so callers may
        /// remove ids while they walk it.
        /// </summary>
        public List<int> ConstructingEffectIDs => new List<int>(_constructingEffectIds);

        public void AddConstructionEffectID(int id)
        {
            if (!_constructingEffectIds.Contains(id))
            {
                _constructingEffectIds.Add(id);
            }
        }

        public void RemoveConstructionEffectID(int id)
        {
            _constructingEffectIds.Remove(id);
        }

        /// <summary>
        /// Drops the highlight when the box goes away, so no highlight stays behind.
        /// </summary>
        public void CleanUpHighlightVFX()
        {
            Highlighted = false;
            if (_buttonState == BuildBoxButtonState.Highlighted)
            {
                ButtonState = BuildBoxButtonState.VisibleAndEnabled;
            }
        }
    }
}
