/*
 * Pairs a category with the local offset used when zooming in on it.
 */
using ResourceAssets;
using UnityEngine;

namespace UI.PersonalLoadout
{
    public partial struct FocusCategoryInfo
    {
        public IUnlockableDataContainer Category;

        public Vector3 ZoomInLocalOffset;
    }
}
