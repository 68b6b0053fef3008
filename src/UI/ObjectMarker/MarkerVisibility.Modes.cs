using SYSALIN.Objects;
using SYSALIN.Ship.Scanning;

namespace UI.ObjectMarker
{
    public partial class MarkerVisibility
    {
        /// <summary>
        /// Outside dogfight and focus: a shown marker whose object the scans place (a carryable
        /// only while its position is known).
        /// </summary>
        public bool GetIsVisibleInNormalMode(ObjectMarkerData marker, ScanComponent scanner)
        {
            if (marker.IsVisible == Tri.No)
                return false;

            var carryable = scanner.GetComponent<CarryableObject>();
            return carryable == null || ScanFlagsCarryableCheck(carryable, scanner);
        }

        /// <summary>
        /// In a dogfight only the fight's markers stay: enemies and locked targets.
        /// </summary>
        public bool GetIsVisibleInDogfightMode(ObjectMarkerData marker, ScanComponent scanner)
        {
            if (marker.TargetLock == null && !marker.Affiliation.HasFlag(ObjectMarkerData.EAffiliation.Enemy))
                return false;

            return GetIsVisibleInNormalMode(marker, scanner);
        }

        /// <summary>
        /// In focus only the focused or locked target stays.
        /// </summary>
        public bool GetIsVisibleInFocusMode(ObjectMarkerData marker)
        {
            return marker.IsFocused || marker.TargetLock != null;
        }
    }
}
