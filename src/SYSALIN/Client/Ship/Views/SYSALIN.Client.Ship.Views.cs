/*
 * Holds the view settings and components that drive ship lights and animations: a diode settings
 * asset with HDR colours and blink timings, a component that passes a cell module's state on to
 * inspector events, a diode with blink and brightness limits, window blinds driven by animator
 * parameters, and a proximity mine visual that links two diodes and an animator. Only DiodeSetting
 * and ModulePowerStateEvents carry logic here: the fast-blink frequency and the first state report
 * on initialization.
 */
namespace SYSALIN.Client.Ship.Views
{
	[UnityEngine.CreateAssetMenuAttribute(menuName = "SYSALIN/DiodeSetting")]
	public class DiodeSetting : UnityEngine.ScriptableObject
	{
		public enum AnimState {
			Constant,
			SlowBlink,
			FastBlink,
			Random
		}

		public enum ColorState {
			Positive,
			Neutral,
			Negative,
			BlinkOff,
			PowerOff,
			None
		}

		/// <summary>
		/// Name of the emissive colour property on HDRP Lit materials.
		/// </summary>
		public const string MaterialEmissionProperty = "_EmissiveColor";

		public static readonly int MaterialEmissionId;

		/// <summary>
		/// ColorUsage(false, true) hides alpha and opens the HDR picker, so these colours can go
		/// above 1 for bright emission.
		/// </summary>
		[UnityEngine.SerializeField]
		[UnityEngine.ColorUsageAttribute(false, true)]
		public UnityEngine.Color offColor;

		[UnityEngine.SerializeField]
		[UnityEngine.ColorUsageAttribute(false, true)]
		public UnityEngine.Color positiveColor;

		[UnityEngine.SerializeField]
		[UnityEngine.ColorUsageAttribute(false, true)]
		public UnityEngine.Color neutralColor;

		[UnityEngine.SerializeField]
		[UnityEngine.ColorUsageAttribute(false, true)]
		public UnityEngine.Color negativeColor;

		[UnityEngine.SerializeField]
		[UnityEngine.ColorUsageAttribute(false, true)]
		public UnityEngine.Color blinkOffColor;

		[UnityEngine.SerializeField]
		public float slowBlinkSpeedOn;

		[UnityEngine.SerializeField]
		public float slowBlinkSpeedOff;

		/// <summary>
		/// fastBlinkFrequency adds this value to fastBlinkSpeedOff and floors the sum at 0.01, so a
		/// zero pair cannot divide by zero, then divides 2π by the result; for example, 0.2 + 0.3 =
		/// 0.5 gives about 12.57 radians per second.
		/// </summary>
		[UnityEngine.SerializeField]
		public float fastBlinkSpeedOn;

		[UnityEngine.SerializeField]
		public float fastBlinkSpeedOff;

		[UnityEngine.SerializeField]
		public UnityEngine.Vector2 randomBlinkSpeedOn;

		[UnityEngine.SerializeField]
		public UnityEngine.Vector2 randomBlinkSpeedOff;

		/// <summary>
		/// Index of the renderer material that carries the emission.
		/// </summary>
		[UnityEngine.SerializeField]
		public int emissionMaterial;

		/// <summary>
		/// Percent chances (0 to 100) that a Random blink picks the positive or the neutral colour;
		/// the rest goes to the negative colour.
		/// </summary>
		[UnityEngine.SerializeField]
		public int chanceOn = 60;

		[UnityEngine.SerializeField]
		public int chanceZero = 30;

		/// <summary>
		/// Angular frequency (radians per second) of the fast blink: one full cycle per fast on and
		/// off period.
		/// </summary>
		public float fastBlinkFrequency => 2f * UnityEngine.Mathf.PI / UnityEngine.Mathf.Max(0.01f, fastBlinkSpeedOn + fastBlinkSpeedOff);
	}
	/// <summary>
	/// Acts as a module state listener and exposes module, physical and power state changes as
	/// inspector-wired events.
	/// </summary>
	public class ModulePowerStateEvents : UnityEngine.MonoBehaviour, SYSALIN.Client.Ship.Interactions.IModuleStateListener
	{
		[UnityEngine.SerializeField]
		public SYSALIN.Client.Utils.ModuleStateUnityEvent OnModuleStateChanged;

		[UnityEngine.SerializeField]
		public UnityEngine.Events.UnityEvent OnPhysicalStateOn;

		[UnityEngine.SerializeField]
		public UnityEngine.Events.UnityEvent OnPhysicalStateOff;

		[UnityEngine.SerializeField]
		public UnityEngine.Events.UnityEvent OnPowerStateOn;

		[UnityEngine.SerializeField]
		public UnityEngine.Events.UnityEvent OnPowerStateBoot;

		[UnityEngine.SerializeField]
		public UnityEngine.Events.UnityEvent OnPowerStateOff;

		[UnityEngine.TooltipAttribute("Treat 'Boot' as 'On'. The 'Boot' Event will never be fired.")]
		[UnityEngine.SerializeField]
		public bool TreatBootingAsOn;

		public readonly SYSALIN.Network.AutoUnsubscribeCollection listeners;

		public SYSALIN.Ship.Modules.CellModule ownerModule;

		/// <summary>
		/// Set to true after Initialize sends the first module state report.
		/// </summary>
		public bool hasDoneFirstModuleStateInvoke;

		public bool hasDoneFirstPhysicalStateInvoke;

		/// <summary>
		/// Follows the given module: its current state is reported at once.
		/// </summary>
		public void Initialize(SYSALIN.Ship.Modules.CellModule module)
		{
			// ownerModule is stored before the report so handlers can read it. The
			// null-conditional call checks the event before it reads module.CurrentState, so the
			// state is read only when an event is assigned, and the flag is set either way.
			ownerModule = module;
			OnModuleStateChanged?.Invoke(module.CurrentState);
			hasDoneFirstModuleStateInvoke = true;
		}

		public UnityEngine.Coroutine delayedOnCoroutine;
	}
	public partial class ProgressionBasedDiode : UnityEngine.MonoBehaviour
	{
		[UnityEngine.SerializeField]
		public System.Collections.Generic.List<UnityEngine.Renderer> diodeRenderers;

		/// <summary>
		/// Unlike the DiodeSetting colours, this HDR colour also exposes alpha in the picker.
		/// </summary>
		[UnityEngine.ColorUsageAttribute(true, true)]
		[UnityEngine.SerializeField]
		public UnityEngine.Color blinkColor;

		[UnityEngine.RangeAttribute(0f, 1f)]
		[UnityEngine.SerializeField]
		public float dutyCycle;

		[UnityEngine.SerializeField]
		public bool smoothTransition;

		[UnityEngine.SerializeField]
		public float minBlinkSpeed;

		[UnityEngine.SerializeField]
		public float maxBlinkSpeed;

		[UnityEngine.SerializeField]
		public float minBrightness;

		[UnityEngine.SerializeField]
		public float maxBrightness;

		public float baseBlinkSpeed;

		public float baseBrightness;

		public float blinkTimer;

		public bool isOn;

		public UnityEngine.Events.UnityEvent OnTurnOn;

		public UnityEngine.Events.UnityEvent OnTurnOff;

		public System.Collections.Generic.List<VFX.RendererSourceData> _materialData;

		public bool _isInitialized;
	}
	public class WindowBlindsEffect : UnityEngine.MonoBehaviour
	{
		[UnityEngine.SerializeField]
		public UnityEngine.Animator animator;

		/// <summary>
		/// Animator parameter names kept as strings, which must match parameters on the assigned
		/// animator's controller.
		/// </summary>
		[UnityEngine.SerializeField]
		public string animatorInstantCloseId;

		[UnityEngine.SerializeField]
		public string animatorInstantOpenId;

		[UnityEngine.SerializeField]
		public string animatorIsClosedId;

		public readonly SYSALIN.Network.AutoUnsubscribeCollection listeners;

		public SYSALIN.Space.SpaceObjects.ISpaceCraft ship;
	}
	public class ProximityMineVisualController : UnityEngine.MonoBehaviour
	{
		[UnityEngine.SerializeField]
		public ProgressionBasedDiode progressionIndicatingDiode;

		[UnityEngine.SerializeField]
		public Diode diode;

		public SYSALIN.Game.SpaceObjects.Controllers.ProximityMineController _proximityMine;

		[UnityEngine.SerializeField]
		public UnityEngine.Animator animator;

		[UnityEngine.SerializeField]
		public float nearDistanceInMetres;

		[UnityEngine.SerializeField]
		public string isNearAnimBoolID;

		public bool _hasAnimator;
	}
}
