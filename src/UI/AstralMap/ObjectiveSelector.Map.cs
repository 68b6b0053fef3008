using System;
using System.Collections.Generic;
using UnityEngine.UIElements;

namespace UI.AstralMap
{
    /// <summary>
    /// The map's hit areas, one a sector: a click selects the sector for the detail panel, and the
    /// panel's action finalizes it as the target.
    /// </summary>
    public partial class ObjectiveSelector
    {
        public const string SELECTOR_TITLE = "astral-selector-title";

        /// <summary>
        /// The sector last finalized as the target.
        /// </summary>
        public GameSessionSector _current;

        public event Action<UIObjective> OnTargetFinalize;

        public ObjectiveSelector(VisualElement container)
        {
            _container = container;
            _uiPairing = new TwoWayDictionary<InteractionCoverAreaVE, UIObjective>();
            _manipulators = new Dictionary<UIObjective, IManipulator>();
        }

        /// <summary>
        /// Gives the objective its hit area, titled with its sector's name.
        /// </summary>
        public void Add(UIObjective obj)
        {
            var area = new InteractionCoverAreaVE { name = obj.name, userData = obj };
            area.AddToClassList(InteractionCoverAreaVE.VE_STYLE);
            var title = new Label(obj.title);
            title.AddToClassList(SELECTOR_TITLE);
            area.Add(title);
            area.RegisterCallback<ClickEvent>(_ => Select(obj));
            area.RegisterCallback<PointerEnterEvent>(_ => Hover(obj, true));
            area.RegisterCallback<PointerLeaveEvent>(_ => Hover(obj, false));
            obj.interactionArea = area;
            _uiPairing.Add(area, obj);
            _container?.Add(area);
        }

        /// <summary>
        /// Selects the objective once the map is laid out.
        /// </summary>
        public void Select(UIObjective obj)
        {
            if (!MapReady)
                return;

            OnSelected?.Invoke(obj);
        }

        public void Hover(UIObjective obj, bool hovered)
        {
            obj.Hover(hovered);
            OnHoverChanged?.Invoke(obj, hovered);
        }

        public void FinalizeTarget(UIObjective obj)
        {
            _current = obj.Sector;
            OnTargetFinalize?.Invoke(obj);
        }

        public void Clear()
        {
            foreach (InteractionCoverAreaVE area in _uiPairing.forward.Keys)
                area.RemoveFromHierarchy();
            _uiPairing = new TwoWayDictionary<InteractionCoverAreaVE, UIObjective>();
            MapReady = false;
        }
    }
}
