/*
 * Builds an exit marker from a UI template loaded from Resources and gives the base marker class
 * its stored position through WorldPos. SetTarget applies a ContextInfo's icon and header text.
 * SetObjectiveActive swaps the active and completed classes on the marker. Each panel attachment
 * looks up the objective child and copies the completed flag onto it as a class.
 */
using SYSALIN.Client.Player.Interactions;
using Client.Player.Interactions;
using UI.Core;
using UI.HUD;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.ObjectMarker
{
    public class ExitMarkerVE : BaseMarkerVE
    {
        public const string EXIT_MARKER_OBJECTIVE = "exit-marker-objective";

        /// <summary>
        /// Returns whatever SetPos last stored, so the marker sits at Vector3.zero until SetPos is
        /// called.
        /// </summary>
        public override Vector3 WorldPos
        {
            get => pos;
        }

        public Vector3 pos;

        public ContextInfo ContextInfo = default;

        public VisualElement icon;

        /// <summary>
        /// Only SetObjectiveActive(false) sets this in this class; reactivating swaps the classes
        /// back but leaves this true.
        /// </summary>
        public bool Completed = false;

        /// <summary>
        /// The template's "Container" element, or the marker itself without one.
        /// </summary>
        public VisualElement Container => this.Q<VisualElement>("Container") ?? this;

        public Label distanceLabel;
        public Label labelLabel;
        public VisualElement uniqueParent;

        public string title;
        public bool shouldWarn;
        public string distanceString;

        /// <summary>
        /// Keeps the objective element's state classes in step with this marker.
        /// </summary>
        public void UpdateUniqueParent()
        {
            if (uniqueParent == null)
                return;

            uniqueParent.EnableInClassList("marker-completed", Completed);
        }

        public ExitMarkerVE()
        {
            // The template must exist at this Resources path, because CloneTree is called on the
            // loaded result right away.
            var vt = UnityEngine.Resources.Load<VisualTreeAsset>("UI/ExitMarkerVE");

            vt.CloneTree(this);
            pickingMode = PickingMode.Ignore;

            name = nameof(ExitMarkerVE);

            
            // If the template has no "Container" element, the icon is the marker itself, so
            // SetTarget sets the background of the whole element.
            icon = Container;

            focusable = false;

            // Runs on construction if already in a panel, and again on each later
            // attachment.
            if (panel != null) OnAttached(null);
            RegisterCallback<AttachToPanelEvent>(OnAttached);
            // The distance label shows only while the pointer is over the marker; distanceLabel
            // must be assigned before the first pointer event.
            RegisterCallback<PointerOverEvent>(x => { distanceLabel.visible = true; });
            RegisterCallback<PointerOutEvent>(x => { distanceLabel.visible = false; });
        }

        public void OnAttached(AttachToPanelEvent evt)
        {
            // This is queried again on each attachment, so a marker moved to another panel finds
            // its objective element again; a null result makes UpdateUniqueParent do nothing.
            uniqueParent = this.Q<VisualElement>(null, EXIT_MARKER_OBJECTIVE);
            UpdateUniqueParent();
        }

        public void SetPos(Vector3 worldPos)
        {
            pos = worldPos;
        }

        public void SetTarget(ContextInfo c)
        {
            ContextInfo = c;

            icon.style.backgroundImage = c.Icon.texture;

            if (labelLabel != null) labelLabel.text = c.HeaderText;
        }

        public void SetObjectiveActive(bool isActive)
        {
            if (isActive)
            {
                RemoveFromClassList("marker-completed");
                AddToClassList("marker-active");
            }
            else
            {
                RemoveFromClassList("marker-active");
                AddToClassList("marker-completed");
                // The objective element picks up this flag only on the next attachment, when
                // OnAttached calls UpdateUniqueParent.
                Completed = true;
            }
        }
    }
}
