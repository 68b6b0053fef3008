using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using Client.Player.Interactions;

namespace Gameplay.Defects
{
    /// <summary>
    /// Each stage carries its own modifiers, toggle object and activation events.
    /// </summary>
    [Serializable]
    public class DefectStage
    {
        /// <summary>
        /// Keeps stage data saved under the earlier field name loading.
        /// </summary>
        [FormerlySerializedAs("OverrideContexInfo")] public ContextInfo ContextInfoOverride;
        public List<StatMod> Modifiers;
        public GameObject toggleObject;
        public UnityEvent onActivated;
        public UnityEvent onDeactivated;
    }
}
