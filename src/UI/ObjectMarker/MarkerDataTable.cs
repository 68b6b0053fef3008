/*
 * Asset-backed table of object-marker settings. It holds two shared context entries and a
 * serialized list that pairs an object reference with a marker type and an affiliation. Both
 * lookup overloads return the default the caller passes, whatever guid is given.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Client.Player.Interactions;
using SYSALIN.Client.Utils;
using Photon.Pun;
using Sirenix.OdinInspector;
using UnityEngine;


namespace UI.ObjectMarker
{
    /// <summary>
    /// The menu attribute lets this asset be created from the editor's Create menu under the given
    /// path.
    /// </summary>
    [CreateAssetMenu(fileName = "MarkerDataTable", menuName = "CG/Data Tables/MarkerDataTable")]
    public class MarkerDataTable : DataTable<MarkerDataTable>
    {
        [SerializeField]
        public ContextInfo UnscannedContextInfo;
        [SerializeField]
        public ContextInfo ImpulseJumpContextInfo;

        /// <summary>
        /// Serializable so that entries in the Overrides list show and save in the inspector.
        /// </summary>
        [Serializable]
        public struct MarkerOverride
        {
            public CsObjectReference ObjectRef;
            public ObjectMarkerData.EMarkerType MarkerType;
            public ObjectMarkerData.EAffiliation Affiliation;
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            public MarkerOverride(
                CsObjectReference objectRef,
                ObjectMarkerData.EMarkerType markerType,
                ObjectMarkerData.EAffiliation affiliation)
            { 
                ObjectRef = objectRef;
                MarkerType = markerType;
                Affiliation = affiliation;
            }
        }

        public List<MarkerOverride> Overrides;

        /// <summary>
        /// When the second parameter is omitted, the result is EMarkerType.None.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ObjectMarkerData.EMarkerType CheckForOverride(GUIDUnion guid, ObjectMarkerData.EMarkerType defaultType = ObjectMarkerData.EMarkerType.None)
        {
            return defaultType;
        }

        /// <summary>
        /// This overload has no default. A call with only a guid therefore resolves to the
        /// marker-type overload, and the affiliation comes back exactly as passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ObjectMarkerData.EAffiliation CheckForOverride(GUIDUnion guid, ObjectMarkerData.EAffiliation defaultAffiliation)
        {
            return defaultAffiliation;
        }
    }
}
