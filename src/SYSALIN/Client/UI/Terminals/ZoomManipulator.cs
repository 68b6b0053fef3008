/*
 * Zooms a UI Toolkit element with the mouse wheel around the cursor. OnWheel asks CalculateNewZoom
 * for a new scale based on the current x scale. Zoom then shifts the element so the point under
 * the cursor stays still while the scale changes, and raises OnZoomChanged. The step is multiplied
 * by a factor that moves from _referenceScale at the minimum zoom to 1 at the maximum.
 */
using System;
using UnityEngine.UIElements;
using UnityEngine;

namespace SYSALIN.Client.UI.Terminals
{
    public class ZoomManipulator : PointerManipulator
    {
        public float _referenceScale;
        public float _minScale;
        public float _maxScale;
        public float _scaleStep;

        public float referenceScale
        {
            get => _referenceScale;
            // The setter maps a 0..1 input into the min..max range, so the getter returns the
            // mapped value, not the input. With min 0.333 and max 3, setting 0.5 stores 1.6665.
            // Set min and max first.
            set => _referenceScale = _minScale + (_maxScale - _minScale) * value;
        }
        public float minScale { get => _minScale; set => _minScale = value; }
        public float maxScale { get => _maxScale; set => _maxScale = value; }
        public float scaleStep { get => _scaleStep; set => _scaleStep = value; }

        /// <summary>
        /// Reads only the x scale; Zoom keeps all three axes changing together.
        /// </summary>
        public float currentZoom => target.transform.scale.x;

        public static readonly float DefaultReferenceScale = 0.5f;
        public static readonly float DefaultMinScale = 0.333f;
        public static readonly float DefaultMaxScale = 3f;
        public static readonly float DefaultScaleStep = 0.001f;


        public Action OnZoomChanged;
        
        public override void RegisterCallbacksOnTarget()
        {
            target.RegisterCallback<WheelEvent>(OnWheel);
        }

        public override void UnregisterCallbacksFromTarget()
        {
            target.UnregisterCallback<WheelEvent>(OnWheel);
        }

        public static float CalculateNewZoom(float currentZoom, float wheelDelta, float zoomStep,  float referenceZoom, float minZoom, float maxZoom)
        {
            var t = Mathf.InverseLerp(minZoom, maxZoom, currentZoom);
            // For example, current 1, wheel 100, step 0.001, reference 1.6665, range 0.333..3 give
            // t≈0.25, factor≈1.5 and deltaScale≈0.15.
            var deltaScale = wheelDelta * zoomStep * Mathf.Lerp(referenceZoom, 1f, t);

            // Positive wheel delta shrinks the element: the example above yields 0.85, and the
            // clamp keeps the result within range.
            return Mathf.Clamp(currentZoom - deltaScale, minZoom, maxZoom);
        }

        public void Zoom(Vector2 zoomPos, float zoomDelta)
        {
            var intermediaryPosition = new Vector3(zoomPos.x, zoomPos.y, target.transform.position.z);

            var inverseParentMatrix = target.parent.worldTransform.inverse;
            intermediaryPosition -= (Vector3)inverseParentMatrix.GetColumn(3);

            // The steps here and below scale about the cursor. The pivot is moved to the origin,
            // the position is multiplied by newScale/oldScale, and the pivot is added back. For
            // example, position 100, pivot 40 and scale 1→2 give (100-40)*2+40=160.
            target.transform.position -= intermediaryPosition;

            var oldScale = target.transform.scale.x;
            // zoomDelta is old minus new scale, so subtracting it leaves the new scale.
            target.transform.scale -= new Vector3(zoomDelta, zoomDelta, zoomDelta);

            target.transform.position = target.transform.position * (target.transform.scale.x / oldScale) + intermediaryPosition;
            
            target.MarkDirtyRepaint();
            
            OnZoomChanged?.Invoke();
        }

        private void OnWheel(WheelEvent evt)
        {
            // Only wheel events aimed at the element itself zoom, not those from its children.
            if (evt.target != target) return;
            
            var delta = target.transform.scale.x - CalculateNewZoom(target.transform.scale.x, evt.delta.y, _scaleStep, _referenceScale,
                _minScale, _maxScale);
            Zoom(evt.localMousePosition, delta);

            // Stopping propagation keeps ancestors from also handling the wheel.
            evt.StopImmediatePropagation();
        }
    }
}
