/*
 * Holds the state of ObjectiveSelector: the left, right and center elements, the pairing of
 * cover-area elements with objectives, a manipulator for each objective, and events for selection
 * and hover.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.AstralMap
{
    public partial class ObjectiveSelector
    {
        public readonly VisualElement _container;
        public Vector2Int _SELECTOR_MIN_SIZE;
        public TwoWayDictionary<InteractionCoverAreaVE, UIObjective> _uiPairing;
        public bool _visible;
        public VisualElement _leftSide;
        public VisualElement _rightSide;
        public VisualElement _center;

        public Dictionary<UIObjective, IManipulator> _manipulators;

        public bool MapReady;

        public event Action<UIObjective> OnSelected;

        public event Action<UIObjective, bool> OnHoverChanged;
    }
}
