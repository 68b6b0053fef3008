/*
 * Holds state for post-processing tied to player status. This is a high definition render pipeline
 * volume with color adjustment and film grain overrides, cached damage types, and current and
 * target strengths for cold, heat and radiation. It also tracks the previous life state,
 * atmosphere and health components, and two static references to an instance.
 */
namespace VFX
{
	public partial class PlayerStatusPostEffects : UnityEngine.MonoBehaviour
	{
		[UnityEngine.SerializeField]
		public CameraPostRenderSettings settings;
		[UnityEngine.Serialization.FormerlySerializedAs("volume")]
		[UnityEngine.SerializeField]
		public UnityEngine.Rendering.Volume Volume;

		public Gameplay.Damage.DamageType _asphyxiationDamageType;
		public Gameplay.Damage.DamageType _physicalDamageType;
		public Gameplay.Damage.DamageType _fireDamageType;
		public Gameplay.Damage.DamageType _freezingDamageType;
		public Gameplay.Damage.DamageType _electrocutionDamageType;
		public Gameplay.Damage.DamageType _radioactivityDamageType;
		/// <summary>
		/// The named maximum deltas are 0.25 for cold and 0.2 for health and heat.
		/// </summary>
		public const float COLD_STRENGTH_DELTA_MAX = 0.25f;
		public const float HEALTH_STRENGTH_DELTA_MAX = 0.2f;
		public const float HEAT_STRENGTH_DELTA_MAX = 0.2f;
		public readonly SYSALIN.Network.AutoUnsubscribeCollection _listeners;
		/// <summary>
		/// Each status keeps a current strength paired with a target strength.
		/// </summary>
		public float _coldStrength;
		public float _coldStrengthTarget;
		public float _heatStrength;
		public float _heatStrengthTarget;
		public float _radStrength;
		public float _radStrengthTarget;
		public UnityEngine.Rendering.HighDefinition.ColorAdjustments _colorAdjustmentsEffect;
		public UnityEngine.Rendering.HighDefinition.FilmGrain _filmGrain;

		public bool _initialized;

		public bool _subscribeDone;

		public SYSALIN.Ship.Object.LifeState _previousState;
		public CharacterAtmosphericDataTracker _atmosphereData;
		public CustomCharacterHealth _customCharacterHealth;

		/// <summary>
		/// cpc and Instance are separate static references of this class's type.
		/// </summary>
		public static PlayerStatusPostEffects cpc;

		public static PlayerStatusPostEffects Instance { get; set; }
	}
}
