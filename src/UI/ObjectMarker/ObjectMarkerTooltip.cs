/*
 * Tooltip shown beside world markers. Show expects ObjectMarkerData as its first argument and
 * fills the title, status and description labels, while Display(ExitMarkerVE) fills them for exit
 * markers. SetVisibility picks the scan or lock key prompt from the marker's shouldScan flag and
 * scanned state, and fades the container over 0.2 s. MoveTo places the container at the marker,
 * keeps it inside the panel's right and top edges and tells the marker which side it anchored to.
 * Setup must run before any display call, since it resolves the labels by name.
 */
using DG.Tweening;
using UI.Core;
using UnityEngine;
using UnityEngine.UIElements;
using UnityEngine.InputSystem;

namespace UI.ObjectMarker
{
    public class ObjectMarkerTooltip : TooltipBaseVE
    {
        public const string FACTION = "marker-faction";

        public Label mainLabel;

        public Label additionalLabel;
        public Label distanceLabel;
        public Label levelLabel;

        /// <summary>
        /// Gates for the prompts in SetVisibility; ShowLock is consulted only once the marker is
        /// scanned.
        /// </summary>
        public bool ShowScan = false;
        public bool ShowLock = false;

        /// <summary>
        /// Stored by SetActions; ResetActions detaches the scan handlers from both actions and
        /// clears them.
        /// </summary>
        [System.NonSerialized]
        public InputAction ScanAction, LockAction;

        public KeyBindVE scanKeybind, lockKeybind;

        public object data;

        /// <summary>
        /// {0} is replaced with the marker's level.
        /// </summary>
        public string levelString = "LVL {0}";
        public string outOfRangeString = "OUT OF RANGE";
        public string objectiveString = "OBJECTIVE";

        public ObjectMarkerData currentData;

        public bool _currentMarkerScanned = false;
        /// <summary>
        /// Seconds the scan prompt's progress takes to tween up to 1 in ScanActionStarted.
        /// </summary>
        public float _scanAbilityTime = 5f;

        /// <summary>
        /// The tooltip's box, placed by MoveTo and faded through its opacity.
        /// </summary>
        public class TooltipContainer : VisualElement
        {
            public float opacity
            {
                get => resolvedStyle.opacity;
                set => style.opacity = value;
            }
        }

        public TooltipContainer container = new TooltipContainer();

        /// <summary>
        /// The element the labels are looked up in: the tooltip itself.
        /// </summary>
        public VisualElement e => this;

        /// <summary>
        /// Right edge, in panel pixels, that the tooltip is kept inside: the panel's own.
        /// </summary>
        public float right => panel == null ? 0f : panel.visualTree.layout.xMax;

        /// <summary>
        /// Sizes the container to 268 by 397 and looks the four labels up by name in this element;
        /// any name missing from the template leaves its field null.
        /// </summary>
        public override void Setup(AttachToPanelEvent evt)
        {
            base.Setup(evt);

            container.SetSize(EVESizeMode.Absolute, 268, 397, false);
            mainLabel = e.Q<Label>("mainLabel");
            additionalLabel = e.Q<Label>("additionalLabel");
            distanceLabel = e.Q<Label>("distanceLabel");
            levelLabel = e.Q<Label>("levelLabel");
        }

        /// <summary>
        /// Only stores the actions and the scan time; no handlers are attached here.
        /// </summary>
        public void SetActions(InputAction scanAction, InputAction lockAction, float scanAbilityTime)
        {
            ScanAction = scanAction;
            LockAction = lockAction;
            _scanAbilityTime = scanAbilityTime;
        }

        public void ResetActions()
        {
            if (ScanAction != null)
            {
                ScanAction.started -= ScanActionStarted;
                ScanAction.canceled -= ScanActionEnded;
            }

            if (LockAction != null)
            {
                LockAction.started -= ScanActionStarted;
                LockAction.canceled -= ScanActionEnded;
            }

            ScanAction = null;
            LockAction = null;
        }

        /// <summary>
        /// data keeps the whole argument array, but only data[0] is read, and it must be an
        /// ObjectMarkerData or the cast throws.
        /// </summary>
        public override void Show(VisualElement ve, params object[] data)
        {
            base.Show(ve, data);
            this.data = data;
            DisplayObjectMarker((ObjectMarkerData)data[0]);
            SetVisibility(true);
        }

        public override void Hide()
        {
            base.Hide();
            SetVisibility(false);
        }

        /// <summary>
        /// A scannable, unscanned marker shows the scan prompt if ShowScan is set. A scanned one
        /// shows the lock prompt only if ShowLock is set. Non-scannable markers, or no data, show
        /// neither. The fade starts from the current opacity and uses unscaled time through
        /// SetUpdate(true), so it still runs while timeScale is 0.
        /// </summary>
        public void SetVisibility(bool visibility)
        {
            if (visibility)
            {
                if (currentData != null && currentData.shouldScan)
                {
                    if (!_currentMarkerScanned)
                    {
                        scanKeybind.SetActive(ShowScan);
                        lockKeybind.SetActive(false);
                    }
                    else
                    {
                        scanKeybind.SetActive(false);
                        if (ShowLock)
                        {
                            lockKeybind.SetActive(ShowLock);
                        }
                    }
                }
                else
                {
                    scanKeybind.SetActive(false);
                    lockKeybind.SetActive(false);
                }

                DOVirtual.Float(container.opacity, 1f, 0.2f, (w) => container.opacity = w).SetEase(Ease.Linear).SetUpdate(true);
            }
            else
            {
                scanKeybind.SetActive(false);
                lockKeybind.SetActive(false);

                DOVirtual.Float(container.opacity, 0f, 0.2f, (w) => container.opacity = w).SetEase(Ease.Linear).SetUpdate(true);
            }
        }

        /// <summary>
        /// Stores the marker, records whether it was scanned, and shows the level label only for
        /// scannable markers. DisplayBase writes [M] into distanceLabel after UpdateDistanceLabel
        /// has run, so [M] is the text left showing.
        /// </summary>
        public void DisplayObjectMarker(ObjectMarkerData d)
        {
            currentData = d;
            UpdateDistanceLabel(d);

            _currentMarkerScanned = d.Scanned.Value;

            if (d != null && d.shouldScan)
            {
                DisplayBase(d.bestName, "[M]", d.description);
                levelLabel.style.display = DisplayStyle.Flex;
                // For level 12 the label reads LVL 12.
                levelLabel.SetText(levelString.Replace("{0}", d.Level.Value.ToString()));
            }
            else
            {
                DisplayBase(d.bestName, "[M]", d.description);
                levelLabel.style.display = DisplayStyle.None;
            }
        }

        /// <summary>
        /// Shows the out-of-range text when the marker's cluster reports outOfRange, otherwise the
        /// objective text; a null cluster counts as in range.
        /// </summary>
        public void UpdateDistanceLabel(ObjectMarkerData d)
        {
            if (d.cluster != null && d.cluster.outOfRange)
            {
                distanceLabel.SetText(outOfRangeString);
            }
            else
            {
                distanceLabel.SetText(objectiveString);
            }
        }

        public void DisplayBase(string title, string distance, string description)
        {
            mainLabel.SetText(title);
            distanceLabel.SetText(distance);
            additionalLabel.SetText(description);
        }

        /// <summary>
        /// Exit markers carry no ObjectMarkerData, so data and currentData are cleared and no scan or
        /// lock prompt shows. The text switches between a distance warning and the return
        /// instruction.
        /// </summary>
        public void Display(ExitMarkerVE exitMarker)
        {
            MoveTo(exitMarker);
            data = null;
            currentData = null;
            DisplayBase(exitMarker.title, (exitMarker.shouldWarn ? exitMarker.distanceString : "RETURN TO SHIP"), exitMarker.shouldWarn ? "BETWEEN YOU AND THE SHIP" : "TRAVEL TO THIS LOCATION TO RETURN TO YOUR SHIP");
            SetVisibility(true);
        }

        /// <summary>
        /// Converts the marker position into the visual tree's space and clamps it horizontally. If
        /// layout.x plus x passes the right edge minus bottomWeight, x is pulled back and the
        /// marker is flagged as not right-anchored. Example: right 1920, bottomWeight 300, layout.x
        /// 0 and x 1700 give 1620 &lt; 1700, so x becomes 1620.
        /// </summary>
        public void MoveTo(BaseMarkerVE marker)
        {
            Vector3 pos = marker.position;
            Vector2 vec = container.panel.visualTree.WorldToLocal(pos);
            float targetX = vec.x;
            float targetY = vec.y;
            if (right - marker.bottomWeight < container.panel.visualTree.layout.x + targetX)
            {
                targetX = right - marker.bottomWeight - container.panel.visualTree.layout.x;
                marker._anchorRightSide = false;
            }
            else
            {
                marker._anchorRightSide = true;
            }
            // The vertical check compares against the container's negated top and the tree's top
            // scaled by 1 + topWeight. When it fires, top is pinned there and the marker is
            // flagged as bottom-anchored.
            if (-container.layout.yMin < container.panel.visualTree.layout.yMin * (1f + marker.topWeight) + targetY)
            {
                targetY = -container.layout.yMin - container.panel.visualTree.layout.yMin * (1f + marker.topWeight);
                marker._anchorBottom = true;
            }
            else
            {
                marker._anchorBottom = false;
            }
            container.style.left = targetX;
            container.style.top = targetY;
        }

        /// <summary>
        /// Tweens progress to 1 over the full _scanAbilityTime, whatever value it starts from.
        /// </summary>
        public void ScanActionStarted(InputAction.CallbackContext callbackContext)
        {
            DOTween.To(() => scanKeybind.progress.value, (z) => scanKeybind.progress.value = z, 1, _scanAbilityTime);
        }
        /// <summary>
        /// Runs back to 0 in time proportional to current progress: at 0.4 with a 5 s scan time it
        /// takes 2 s.
        /// </summary>
        public void ScanActionEnded(InputAction.CallbackContext callbackContext)
        {
            DOTween.To(() => scanKeybind.progress.value, (z) => scanKeybind.progress.value = z, 0, _scanAbilityTime * scanKeybind.progress.value);
        }
    }
}
