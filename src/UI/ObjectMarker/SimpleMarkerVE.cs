/*
 * Minimal world marker. Init stores the ObjectMarkerData and hands uIE to HelperVEController's
 * render queue, and WorldPos resolves the data position with no offset. Visibility toggles only
 * the container, and pointer picking stays off whether the marker is shown or hidden.
 */
using SYSALIN.Client;
using SYSALIN.Game.Player;
using SYSALIN.Space;
using Opsive.UltimateCharacterController.Game;
using UI.Core;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UIElements;
using PlayerInfo = SYSALIN.Game.PlayerInfo;

namespace UI.ObjectMarker
{

    public partial class SimpleMarkerVE : BaseMarkerVE, IObjectMarkerContainer
    {
        public ObjectMarkerData _data;
        public bool growWhenCentered = true;

        /// <summary>
        /// The document the marker is drawn with.
        /// </summary>
        public UIDocument uIE;
        public VisualElement container = new VisualElement();
        public override Vector3 WorldPos
        {
            get
            {
                return HelperVEController.Instance.GetWorldPosition(_data.WorldPos, Vector3.zero);
            }
        }
        
        public ObjectMarkerData Data
        {
            get => _data;
            set => _data = value;
        }
        
        /// <summary>
        /// Each call makes another AddToRenderQueue call with uIE.
        /// </summary>
        public virtual void Init(ObjectMarkerData data)
        {
            Data = data;
            HelperVEController.instance.AddToRenderQueue(uIE);
        }
        
        /// <summary>
        /// true only clears growWhenCentered; false does nothing.
        /// </summary>
        public void Toggle(bool state)
        {
            if (state)
            {
                growWhenCentered = false;
            }
        }
        
        public override void SetVisibility(bool state)
        {
            {
                container.visible = state;
                container.SetEnabled(state);
                pickingMode = state ? PickingMode.Ignore : PickingMode.Ignore;
            }
        }

        public void MarkerHide(bool doHide)
        {
            
        }
    }
}
