/*
 * Holds the state for chromatic aberration and film grain overrides on an HDRP Volume. Inspector
 * fields set a duration multiplier and a fall-off curve for each effect. Runtime fields keep a
 * duration, a timer and a maximum for each effect, along with a beam-firing flag, a fall-off flag
 * and the current CompositeWeaponModule. The class declares fields only.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.HighDefinition;
using Gameplay.CompositeWeapons;

namespace SYSALIN.Client.Player.HUD
{
	public class CameraWeaponFeedEffects : MonoBehaviour
	{
		[Header("Refs")]
		[SerializeField]
		public HUD_WeaponControlScreen controller;

		[SerializeField]
		public CameraShakeEffectTrigger cameraShakeTrigger;

		[Header("Properties")]
		[SerializeField]
		public float aberrationEffectDurationMultiplier;

		[SerializeField]
		public float grainEffectDurationMultiplier;

		[SerializeField]
		public Volume volume;

		[SerializeField]
		public AnimationCurve aberrationFallOff;

		[SerializeField]
		public AnimationCurve grainFallOff;

		/// <summary>
		/// ChromaticAberration and FilmGrain are HDRP VolumeComponent types, which are override
		/// components a Volume profile can hold.
		/// </summary>
		public ChromaticAberration _aberration;

		public FilmGrain _filmGrain;

		public float _aberrationDuration;

		public float _aberrationTimer;

		public float _grainDuration;

		public float _grainTimer;

		public float _aberrationMax;

		public float _grainMax;

		public float _effectDefectMinimum;

		public bool _isBeamFiring;

		public bool _useFallOff;

		public CompositeWeaponModule _currentWeaponModule;
	}
}
