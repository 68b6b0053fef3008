using SYSALIN.Client.Utils;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;

namespace SYSALIN.Client.Ship.Interactions
{
	/// <summary>
	/// A collider is required because the lever is interacted with through it.
	/// </summary>
	[RequireComponent(typeof(Collider))]
	[DisallowMultipleComponent]
	public partial class Lever : ClickerInteractable
	{
		public static readonly int HighlightMaterialId;

		/// <summary>
		/// Carries the lever value as a float.
		/// </summary>
		[SerializeField] public FloatEvent leverChangedEvent = new();

		/// <summary>Event called, while the lever is getting highlighted</summary>
		[SerializeField] public BoolEvent LeverHighlightedEvent = new();

		/// <summary>Event called, when the threshold has been passed, and the trigger is called</summary>
		[SerializeField] public UnityEvent leverThresholdTriggerEvent = new();

		/// <summary>Event called, when players grab the pull</summary>
		[SerializeField] public UnityEvent PlayerGrabsLever = new();

		/// <summary>Event called while the player pulls the lever</summary>
		[SerializeField] public UnityEvent PlayerPullingLever = new();

		/// <summary>Event called when the player releases the lever</summary>
		[SerializeField] public UnityEvent PlayerReleasesLever = new();

		/// <summary>
		/// Raised when a lever that was locked becomes usable again.
		/// </summary>
		[SerializeField] public UnityEvent playerUnlockedLever = new();

		/// <summary>Event called once the player starts the pull</summary>
		[SerializeField] public UnityEvent playerStartedPull = new();

		/// <summary>List of all meshrenders that should render the highlight</summary>
		[SerializeField] public MeshRenderer[] RenderersToHighlight;

		/// <summary>The transform we're going to rotate</summary>
		[SerializeField] public Transform leverTransform;

		/// <summary>The max rotation the lever should be pulled to</summary>
		[SerializeField] [Range(-90.0f, 90.0f)] public float maxRotation;

		/// <summary>The min rotation the lever should be pulled to</summary>
		[SerializeField] [Range(-90.0f, 90.0f)] public float minRotation;

		/// <summary>The local axis of which we want to rotate</summary>
		[SerializeField] public Axis rotationAxis;

		/// <summary>The curve the rotation should mimic</summary>
		[SerializeField] public AnimationCurve rotationCurve;

		/// <summary>If true, the lever will only send onchanged events during pulling of the lever. Only relevant if springToZero is true.</summary>
		[Tooltip("If true, the lever will only send onchanged events during pulling of the lever. Only relevant if springToZero is true.")]
		[SerializeField] public bool sendEventsOnlyOnPositiveChange = true;

		/// <summary>The max value per second the lever can change when springing back to its null position</summary>
		[Tooltip("The max value per second the lever can change when springing back to its null position")]
		[SerializeField] public float springSpeed = 1f;

		/// <summary>If true, the lever will always return to its null position when released</summary>
		[Tooltip("If true, the lever will always return to its null position when released")]
		[SerializeField] public bool springToZero;

		/// <summary>Flag to determine if lever will be locked in place when threshold is triggered</summary>
		[SerializeField] public bool shouldLockOnPulled;

		/// <summary>The start state of the lever between 0 and 1</summary>
		[Space(15)]
		[SerializeField] [Range(0.0f, 1f)] public float startPosition;

		/// <summary>The point at which we trigger the leverThresholdTriggerEvent</summary>
		[SerializeField] [Range(0, 1f)] public float triggerThreshold;

		/// <summary>
		/// Keeps values saved under the old field name "PullSpeed" so existing scenes and prefabs
		/// keep their tuning after the rename.
		/// </summary>
		[FormerlySerializedAs("PullSpeed")]
		[SerializeField] public float pullSpeed = 100.0f;

		// Internal variables
		public bool hasBeenTriggered;

		/// <summary>Indicator if player is currently pulling the lever or not</summary>
		public bool isPulling = false;

		/// <summary>
		/// Set once the threshold fires when shouldLockOnPulled is enabled; the lever then stays in
		/// place.
		/// </summary>
		public bool isLockedIn = false;
		public float fiq;
		public bool fir;

		/// <summary>
		/// Explicit values map each axis to its component index in a Vector3, e.g. Y is 1.
		/// </summary>
		public enum Axis
		{
			X = 0,
			Y = 1,
			Z = 2,
		}
	}
}
