using System;
using UnityEngine;

namespace SYSALIN.Game.SpaceObjects
{
    /// <summary>
    /// The space object of a structure, which the player can select.
    /// </summary>
    public class StructureSpaceObject : MonoBehaviour
    {
        /// <summary>
        /// The structure as something selectable: selecting it tells the listeners.
        /// </summary>
        public class SelectableStructure
        {
            public bool IsSelected;

            public event Action Selected;

            public void Select()
            {
                IsSelected = true;
                Selected?.Invoke();
            }
        }

        public readonly SelectableStructure Selectable = new SelectableStructure();
    }
}
