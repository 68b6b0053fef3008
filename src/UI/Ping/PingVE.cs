/*
 * A UI Toolkit marker element for one ping: it reads its world position from the marker data and
 * draws a leg line toward it. Init wires up the data, the leg and a focus animation. Setup
 * subscribes to the data's clear event, so it needs Data already set. When the ping is cleared,
 * the element plays a short styled animation and then removes itself from the HUD list and the
 * visual tree.
 */
using SYSALIN;
using Opsive.UltimateCharacterController.Traits.Damage;
using System;
using UI.ObjectMarker;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.Ping
{
    public partial class PingVE : BaseMarkerVE
    {
        public PingMarkerData Data { get; set; }
        public FocusCircleAnimation FocusAnimation;
        public VisualElement icon;

        /// <summary>
        /// The ping's text, and the arrow turned towards its target on the map.
        /// </summary>
        public Label pingText = new Label();
        public VisualElement arrow = new VisualElement();

        public override Vector3 WorldPos => Data.GetAnchor();

        public override void Setup(AttachToPanelEvent evt)
        {
            base.Setup(evt);

            Data.OnPingCleared += ClearAnimation;
        }

        void ClearAnimation()
        {
            icon.Q("Container").AddToClassList("cleared");
            // The removal is scheduled 500 ms after the 'cleared' class is added.
            schedule.Execute(() =>
            {
                GameManager.hudPanel.mmd.PingEntries.Remove(this);
                RemoveFromHierarchy();
            }).StartingIn(500);
        }

        public void Init(PingMarkerData markerData)
        {
            Data = markerData;

            path = new LineLegView(this, markerData.legState);

            FocusAnimation = new FocusCircleAnimation(this);
            FocusAnimation.Start();

            // If the container is already destroyed, the marker is disposed at once. Otherwise
            // each health update moves the leg's start to the anchor and disposes the marker once
            // the container is dead.
            if (markerData.Container.IsDestroyed())
            {
                Dispose();
            }
            else 
            {
                markerData.AddHealthUpdate((m) =>
                {
                    path.SetStart(Data.GetAnchor());
                    if (Data.Container != null && Data.Container.Dead)
                    {
                        Dispose();
                    }
                });
            }

            SetPosition(null);
        }

        public void Dispose()
        {
            // Disposing also destroys the data's GameObject, and then unhooks the clear handler.
            Data.Dispose();
            UnityEngine.Object.Destroy(Data.gameObject);

            Data.OnPingCleared -= ClearAnimation;
        }

        //Show/Hide Leg to Lower Marker
        public void ToggleLeg(bool state)
        {
            path.SetState(state ? MarkerState.Focused : MarkerState.Active);
        }

        public void UpdateIcon(Sprite icon)
        {
            // Only the background of the 'Icon' child inside the icon element changes.
            var temp = this.icon.Q<VisualElement>("Icon");
            temp.style.backgroundImage = new StyleBackground(icon);
        }
    }
}
