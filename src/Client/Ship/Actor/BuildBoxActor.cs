/*
 * Drives the visuals of a carryable build box on a ship. Start creates a timeline controller and a
 * highlight object under the box. OnEnable subscribes SetRenderState and SetButtonState to the
 * owning BuildBox's change events, so model state changes switch the meshes, the construct button
 * and the timeline. Update layers a local highlight on top of the model's button state. The
 * construct button, ConstructModule and DeconstructModule pass requests on to the hull the box
 * targets, and CompleteProcess ends a construction by stopping its effects and setting the
 * timeline to its finished state.
 */
namespace Client.Ship.Actor
{
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using SYSALIN.Client.Ship.Interactions;
    using SYSALIN.Client.Ship.Objects;
    using SYSALIN.Client.Ship.Views;
    using SYSALIN.Ship.Object;
    using Gameplay.Carryables;
    using UnityEngine;
    using UnityEngine.VFX;
    using VFX;
    using Random = UnityEngine.Random;

    public partial class BuildBoxActor : AbstractCarryableObjectActor<BuildBox>
    {
        [Header("Setups")]
        [SerializeField]
        public BuildBoxVisualSettings buildBoxVisualSettings;

        [SerializeField]
        public ClickerInteractable constructButton;
        [SerializeField]
        public ProgressDiodes diodes;

        /// <summary>
        /// Created in Start. SetButtonState's highlight toggle and the constructing and
        /// deconstructing render states use these instances, so those calls need Start to have run
        /// first.
        /// </summary>
        public BuildBoxTimelineController _timelineInstance;
        public GameObject _highlightInstance;
        public BuildBox _buildbox;

        public ClickerInteractable ConstructButton { [MethodImpl(MethodImplOptions.NoInlining)] get => this.constructButton; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Awake()
        {
            base.Awake();
            // The button calls OnClickedConstructButton when it is used. It is wired once in
            // Awake, not on every enable.
            this.constructButton.Initialize(this.OnClickedConstructButton);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnEnable()
        {
            base.OnEnable();
            this.SubscribeEvents();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Start()
        {
            base.Start();
            // Captured once, so the delayed callbacks read the model that owned the box at Start.
            var o = this.OwningObject;
            // Both instances are parented to this box; the timeline calls back to this actor at its
            // markers and takes its local pose from the settings, the highlight sits at zero offset.
            this._timelineInstance = Instantiate(this.buildBoxVisualSettings.timelinePrefab, this.transform, false)
                                         .GetComponent<BuildBoxTimelineController>();
            this._timelineInstance.Initialize(this);
            this._timelineInstance.transform.localPosition = this.buildBoxVisualSettings.timelinePos;
            this._timelineInstance.transform.localRotation = Quaternion.Euler(this.buildBoxVisualSettings.timelineRot);

            this._highlightInstance = Instantiate(this.buildBoxVisualSettings.highlightPrefab, this.transform, false);
            this._highlightInstance.transform.localPosition = Vector3.zero;
            this._highlightInstance.transform.localRotation = Quaternion.Euler(Vector3.zero);

            // Both instances start hidden; the state setters turn them on when they are needed.
            this._timelineInstance.gameObject.SetActive(false);
            this._highlightInstance.SetActive(false);
            // Each initial state is applied after its own random delay between 0.01 and 1. The
            // render state and the button state can therefore arrive at different moments, and
            // boxes started together spread their first update over that range.
            delayedEvents.AddEvent(() => this.SetRenderState(o.RenderState), Random.Range(0.01f, 1f));
            delayedEvents.AddEvent(() => this.SetButtonState(o.ButtonState), Random.Range(0.01f, 1f));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnDestroy()
        {
            this.UnsubscribeEvents();
            Destroy(this._highlightInstance);
            Destroy(this._timelineInstance);
            // Also has the model remove its highlight effects before the base teardown runs.
            OwningObject.CleanUpHighlightVFX();
            base.OnDestroy();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Update()
        {
            // Acts only while the model has a target and that target's IsTransform() returns true.
            if (this.OwningObject?.Target is { } target)
            {
                if (target.IsTransform())
                {
                    // This highlight is visual only. SetButtonState(Highlighted) changes the
                    // button and the highlight object, but the model's ButtonState stays
                    // VisibleAndEnabled. The activeSelf check stops the call from repeating every
                    // frame. Trace: the model is highlighted with VisibleAndEnabled and the
                    // highlight hidden, so Highlighted visuals are applied; on the next frame the
                    // highlight is active, so nothing happens.
                    if (this.OwningObject.Highlighted &&
                        this.OwningObject.ButtonState is BuildBoxButtonState.VisibleAndEnabled)
                    {
                        if (this._highlightInstance.activeSelf == false )
                            this.SetButtonState(BuildBoxButtonState.Highlighted);
                    }
                    else if(this.OwningObject.Highlighted == false &&
                            (this.OwningObject.ButtonState is BuildBoxButtonState.Highlighted ||
                             (this.OwningObject.ButtonState is BuildBoxButtonState.VisibleAndEnabled && this._highlightInstance.activeSelf)))
                    {
                        // Restores the plain enabled visuals once the model is no longer
                        // highlighted. This happens whether the model itself reports Highlighted
                        // or only the local highlight object is still showing.
                        this.SetButtonState(BuildBoxButtonState.VisibleAndEnabled);
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SubscribeEvents()
        {
            var o = this.OwningObject;
            o.OnRenderStateChanged += this.SetRenderState;
            o.OnButtonStateChanged += this.SetButtonState;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UnsubscribeEvents()
        {
            var o = this.OwningObject;
            o.OnRenderStateChanged -= this.SetRenderState;
            o.OnButtonStateChanged -= this.SetButtonState;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BuildBoxVisualSettings.MeshSetup GetMeshSetup()
        {
            return this.buildBoxVisualSettings.meshSetup;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnActivated(bool activate)
        {
            // When reactivated, and only if target.IsTransform() is true, the box reapplies the
            // model's current button and render states.
            this.gameObject.SetActive(activate);

            if(activate == false)
                return;

            if(target.IsTransform())
            {
                this.SetButtonState(this.OwningObject.ButtonState);
                this.SetRenderState(this.OwningObject.RenderState);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetButtonState(BuildBoxButtonState buttonState)
        {
            // Button visuals apply only when target.IsTransform() is true; otherwise the call
            // changes nothing.
            if (target.IsTransform() == false)
            {
                return;
            }
            
            // Visibility, selectability and the highlight follow from the state alone. The button
            // is shown for every state except Hidden and unlisted values. It is selectable for
            // VisibleAndEnabled, Highlighted and Completed. The highlight object is shown only for
            // Highlighted.
            this.constructButton.gameObject.SetActive(buttonState is BuildBoxButtonState.VisibleAndEnabled or BuildBoxButtonState.VisibleAndDisabled or BuildBoxButtonState.Highlighted or BuildBoxButtonState.Completed);
            this.constructButton.IsSelectable = buttonState is BuildBoxButtonState.VisibleAndEnabled or BuildBoxButtonState.Highlighted or BuildBoxButtonState.Completed;
            this._highlightInstance.SetActive(buttonState is BuildBoxButtonState.Highlighted);

            switch (buttonState)
            {
                // Only VisibleAndEnabled leaves the button usable, and its control mode follows
                // whether the model has a laser.
                case BuildBoxButtonState.VisibleAndEnabled:
                    this.constructButton.CanBeInteractedWith = true;
                    this.ConstructButton.SwitchControlMode(this.OwningObject.HasLaser);
                    break;
                case BuildBoxButtonState.VisibleAndDisabled:
                case BuildBoxButtonState.Highlighted:
                case BuildBoxButtonState.Hidden:
                    this.constructButton.CanBeInteractedWith = false;
                    break;
                // Completed and unlisted states also reset the button's control modes, which the
                // other disabled states leave as they are.
                case BuildBoxButtonState.Completed:
                    this.constructButton.CanBeInteractedWith = false;
                    this.constructButton.ResetControlModes();
                    break;
                default:
                    this.constructButton.CanBeInteractedWith = false;
                    this.constructButton.ResetControlModes();
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetRenderState(BuildBoxRenderState renderState)
        {
            switch (renderState)
            {
                // Normal shows the box meshes, hides the module preview and resets the diodes.
                case BuildBoxRenderState.Normal:
                    foreach (var boxMesh in this.buildBoxVisualSettings.meshSetup.buildBoxMesh.GetComponentsInChildren<MeshRenderer>())
                    {
                        boxMesh.enabled = true;
                    }

                    foreach (var boxMesh in this.buildBoxVisualSettings.meshSetup.modulePreviewMesh.GetComponentsInChildren<MeshRenderer>())
                    {
                        boxMesh.enabled = false;
                    }

                    this.diodes.SwitchToDefault();
                    break;
                // The box's own timeline is shown and rewound to zero before it plays the construct
                // or deconstruct timeline, so every construct or deconstruct plays from the start.
                case BuildBoxRenderState.Constructing:
                case BuildBoxRenderState.Deconstructing:
                    foreach (var boxMesh in this.buildBoxVisualSettings.meshSetup.buildBoxMesh.GetComponentsInChildren<MeshRenderer>())
                    {
                        boxMesh.enabled = false;
                    }

                    this._timelineInstance.gameObject.SetActive(true);
                    this._timelineInstance.Director.time = 0;
                    this._timelineInstance.PlayFromTimelines(renderState == BuildBoxRenderState.Constructing ? BuildBoxTimelineController.PlayableType.Construct : BuildBoxTimelineController.PlayableType.Deconstruct);
                    break;
                // The module preview replaces the box: every box renderer is turned off and every
                // preview renderer on.
                case BuildBoxRenderState.ModuleBuilt:
                    foreach (var boxMesh in this.buildBoxVisualSettings.meshSetup.buildBoxMesh.GetComponentsInChildren<MeshRenderer>())
                    {
                        boxMesh.enabled = false;
                    }

                    foreach (var boxMesh in this.buildBoxVisualSettings.meshSetup.modulePreviewMesh.GetComponentsInChildren<MeshRenderer>())
                    {
                        boxMesh.enabled = true;
                    }

                    break;
                // Returns to the bare box, with box renderers on and the preview off. Unlike
                // Normal, this leaves the diodes as they are.
                case BuildBoxRenderState.ModuleRemoved:
                    foreach (var boxMesh in this.buildBoxVisualSettings.meshSetup.buildBoxMesh.GetComponentsInChildren<MeshRenderer>())
                    {
                        boxMesh.enabled = true;
                    }

                    foreach (var boxMesh in this.buildBoxVisualSettings.meshSetup.modulePreviewMesh.GetComponentsInChildren<MeshRenderer>())
                    {
                        boxMesh.enabled = false;
                    }

                    break;
                // Unlisted states only reset the diodes and leave all meshes unchanged.
                default:
                    this.diodes.SwitchToDefault();
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnCarried(ICarrier carrier)
        {
            // Picking the box up disables and deselects the button, resets its control modes and
            // hides the highlight. The model's ButtonState is not touched, so Update or the next
            // state event can show them again.
            this.constructButton.CanBeInteractedWith = false;
            this.constructButton.IsSelectable = false;
            this.constructButton.ResetControlModes();
            this._highlightInstance.SetActive(false);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnDropped(ICarrier previousCarrier) { }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnClickedConstructButton()
        {
            var specificOwningObject = this.OwningObject;

            // A box on a hull reports itself directly. A box aimed at a ShipPositionInfo reports
            // to that position's part, along with the position, but only when the part is a Hull.
            // Any other target ignores the click.
            if (this.OwningObject.Target is SYSALIN.Ship.Hull.Hull hull)
            {
				hull.BuildBoxInteracted(specificOwningObject);
            }
            else if (this.OwningObject.Target is ShipPositionInfo positionInfo)
            {
                (positionInfo.Part as SYSALIN.Ship.Hull.Hull)?.BuildBoxInteracted(specificOwningObject, positionInfo.Position);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void CreateContextInfoGO()
        {
            // Clones the construct button's GameObject only once; later calls keep the existing
            // copy.
            if (this.contextInfoGO == null)
            {
                this.contextInfoGO = Instantiate(this.constructButton.gameObject);
            }
        }
		
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DisableBoxPhysics()
        {
            // Reading renderer.material gives each renderer its own material instance. The
            // WORMHOLE keyword is therefore enabled per renderer, and shared materials stay
            // unchanged.
            foreach (var mr in GetComponentsInChildren<MeshRenderer>())
            {
                mr.material.EnableKeyword(MaterialKeywordNames.WORMHOLE);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ConstructModule()
        {
            // Only a Hull target is handled; with any other target this method and
            // DeconstructModule do nothing.
            if(this.OwningObject.Target is SYSALIN.Ship.Hull.Hull hull)
            {
                hull.BuildBoxInteracted(this.OwningObject);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeconstructModule()
        {
            if(this.OwningObject.Target is SYSALIN.Ship.Hull.Hull hull)
            {
                hull.DeconstructCurrentHullModule();
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CompleteProcess()
        {
            // Skipped entirely unless target.IsTransform() is true, and that includes the timeline
            // step.
            if(target.IsTransform())
            {
                List<int> ids =
                    this.OwningObject.ConstructingEffectIDs;
                
                foreach (var i in ids)
                {
                    // IDs with no matching behaviour are still removed from the model. For the
                    // ones found, both the behaviour's effect and its VFX component are stopped.
                    if(simulation.TryGetBehaviour(i, out SYSALIN.Client.Ship.Objects.VisualEffectBehaviour behaviour))
                    {
                        behaviour.StopEffect();
                        behaviour.VFX.Stop();
                    }

                    this.OwningObject.RemoveConstructionEffectID(i);
                }
                // The timeline switches to its finished state only after every effect ID has been
                // handled.
                this._timelineInstance.SetFinishedState();
            }
        }
    }
}
