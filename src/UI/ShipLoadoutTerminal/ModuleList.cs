/*
 * Holds a map from category to visual element; Show takes a loadout and does nothing with it.
 */
using System.Collections.Generic;
using ResourceAssets;
using UnityEngine.UIElements;

namespace UI.ShipLoadoutTerminal
{
    public class ModuleList
    {
        public Dictionary<ECategory, VisualElement> categories;

        public void Show(ShipLoadout loadout)
        {
        }
    }
}
