using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using Client.Player.Interactions;
using Gameplay.Utilities;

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

        /// <summary>
        /// Raised when the stage is repaired.
        /// </summary>
        public UnityEvent Repaired = new UnityEvent();

        /// <summary>
        /// What the stage's modifiers apply to, besides the defect's own targets.
        /// </summary>
        [SerializeReference]
        public List<IStatCollectionHolder> Targets = new List<IStatCollectionHolder>();

        /// <summary>
        /// The clicking that repairs the stage and the objects it must be done on.
        /// </summary>
        public ClickerInteraction clickerInteraction = new ClickerInteraction();

        /// <summary>
        /// How the defect's clicker shows while this stage is active; none keeps its own.
        /// </summary>
        public InteractionInfo style;

        /// <summary>
        /// The size of the cryptic puzzle that repairs the stage.
        /// </summary>
        public int CrypticWordCount = 1;
        public int CrypticMaxDigits = 4;
        public int CrypticComplexity = 1;

        [TextArea]
        public string Description = "";
    }
}
