/*
 * Removes an urgency marker object once the thing it points at opens. Start waits until
 * PrefabYeetRepository reports it is registered, then reads the source type set on this component.
 * A star system, location or wormhole that is already open destroys this GameObject at once. One
 * that is still closed destroys it on the first status change away from Closed. UI and Item
 * sources are left alone, and so is any source whose matching component is missing.
 */
using System.Collections;
using UnityEngine;
using SYSALIN.Space;
using System.Runtime.CompilerServices;
using SYSALIN.Objects;
using Gameplay.Location;
using SolarSystemWormhole = Gameplay.Location.SolarSystemWormhole;
using Sirenix.OdinInspector;

public enum EUrgencyMarkerTargetSource
{
    UI,
    Item,
    Location,
    StarSystem,
    Wormhole
}

namespace UI.ObjectMarker
{
    public class UrgencyMarkerTarget : MonoBehaviour
    {
        /// <summary>
        /// Chooses which component Start looks for on the same GameObject.
        /// </summary>
        public global::EUrgencyMarkerTargetSource TargetSourceType;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerator Start()
        {
            // The status checks wait for registration to finish.
            yield return new WaitUntil(() => PrefabYeetRepository.Instance.Registered);

            switch (TargetSourceType)
            {
                // If the StarSystem component is missing, no case matches and nothing happens.
                case global::EUrgencyMarkerTargetSource.StarSystem when TryGetComponent(out StarSystem sys):
                    if (sys.Status.IsOpen)
                        Destroy(gameObject);
                    else
                        sys.Status.Changed += (old, _) =>
                        {
                            // Destroys only when the previous status was Closed, so changes
                            // between other statuses are ignored.
                            if (old == StarSystemStatus.Closed)
                                Destroy(gameObject);
                        };
                    break;
                case global::EUrgencyMarkerTargetSource.UI:
                    break;
                case global::EUrgencyMarkerTargetSource.Item:
                    break;
                case global::EUrgencyMarkerTargetSource.Location when TryGetComponent(out Location lct):
                {
                    // Locations are checked with IsOpen directly, not through Status.
                    if (lct.IsOpen)
                        Destroy(gameObject);
                    else
                        lct.Status.Changed += (old, _) =>
                        {
                            if (old == LocationStatus.Closed)
                                Destroy(gameObject);
                        };
                    break;
                }
                case global::EUrgencyMarkerTargetSource.Wormhole when TryGetComponent(out SolarSystemWormhole wormhole):
                {
                    // The wormhole's change handler compares the old status with
                    // StarSystemStatus.Closed.
                    if (wormhole.Status.IsOpen)
                        Destroy(gameObject);
                    else
                        wormhole.Status.Changed += (old, _) =>
                        {
                            if (old == StarSystemStatus.Closed)
                                Destroy(gameObject);
                        };
                    break;
                }
            }
        }
    }
}
