using System.Collections.Generic;
using UI.ObjectMarker;
using UnityEngine;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// The markers a behaviour takes over while it runs, and the text and icons the quest marker
    /// provider gives them.
    /// </summary>
    public abstract partial class MissionBehaviour
    {
        /// <summary>
        /// Marker data of the objects this behaviour is about; the quest marker provider overrides
        /// their look and removes them with the behaviour.
        /// </summary>
        [SerializeField] public List<ObjectMarkerData> markerData = new List<ObjectMarkerData>();

        /// <summary>
        /// Text shown on the behaviour's markers.
        /// </summary>
        [SerializeField] public DefaultableLocalizedString markerText;

        /// <summary>
        /// Text shown on a marker while its carrier (an activity in progress) is not finished;
        /// null falls back to the marker text.
        /// </summary>
        [SerializeField] public DefaultableLocalizedString waitingForCarrierToFinishText;

        /// <summary>
        /// Icons for a player ship, an NPC ship and a derelict marker.
        /// </summary>
        [SerializeField] public Sprite iconPlayer;
        [SerializeField] public Sprite iconNPC;
        [SerializeField] public Sprite iconDerelict;
    }
}
