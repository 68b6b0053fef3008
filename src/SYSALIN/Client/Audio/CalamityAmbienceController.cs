using System;
using SYSALIN.Network;
using SYSALIN.Client.Quests.SectorTwists;
using SYSALIN.Ship;
using SYSALIN.Ship.Status;
using FMODUnity;
using UnityEngine;
// ReSharper disable InconsistentNaming

namespace SYSALIN.Client.Audio
{
	/// <summary>
	/// Fades a calamity intensity parameter toward a target set through static state, and applies
	/// it either globally in FMOD or per child emitter.
	/// </summary>
	public class CalamityAmbienceController : MonoBehaviour
	{
		[SerializeField]
		public CalamityAudioConfig[] ConfigsPerSectorTwist;

		public const float SECTOR_CHANGE_DISABLE_DELAY = 2f;

		/// <summary>
		/// Static so SetCalamity can be called without an instance; every controller in the scene
		/// shares one target, fade rate and change time.
		/// </summary>
		public static float _targetValue = 0f;
		public static float _fadeDuration = 0f;
		public static float _timeChanged = 0f;

		public static SectorTwist _activeSectorTwist;
		public static CalamityAudioConfig _currentAudioConfig;
		
		// All child studioEmitters that should receive the calamity values (Since calamity events might exist in other buses)
		public StudioEventEmitter[] _allChildEmitters;
		
		[SerializeField]
		public float _currentIntensityValue;
		
		public GUIDUnion _currentSectorGuid = GUIDUnion.InvalidGUID();
		public float _prevGlobalFmodParam;
		
		#region Init Functions
		
		/// <summary>
		/// Records a new calamity target; _timeChanged starts the SECTOR_CHANGE_DISABLE_DELAY
		/// window checked in SectorChangeCheck.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void SetCalamity(SectorTwist sectorTwist, float targetValue, float fadeDuration)
		{
			_activeSectorTwist = sectorTwist;
			_targetValue = targetValue;
			_fadeDuration = fadeDuration;
			_timeChanged = Time.time;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Awake()
		{
			// Registers this component as the single controller reachable from
			// ShipNetworkAuthorityController; the latest Awake wins.
			ShipNetworkAuthorityController.CalamityAmbienceController =
				gameObject.GetComponent<CalamityAmbienceController>();
			// Get all child emitters if any
			_allChildEmitters = GetComponentsInChildren<StudioEventEmitter>();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void OnDestroy()
		{
			// Clears the registration unconditionally, even if another controller registered after
			// this one.
			ShipNetworkAuthorityController.CalamityAmbienceController = null;
		}

		#endregion

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Update()
		{
			// Order matters: the config is resolved first, then the value faded, then applied, so
			// a cleared config skips applying this frame.
			SectorChangeCheck();
			
			FadeCurrentIntensityValue();
			
			if (_currentAudioConfig != null)
			{
				if (_currentAudioConfig.isUsingFmodGlobalParameter)
					SetGlobalCalamityIntensity();
				else
				{
					foreach (StudioEventEmitter emitter in _allChildEmitters)
					{
						if (emitter != null)
							emitter.SetParameter(_currentAudioConfig.calamityParamName, _currentIntensityValue);
					}
				}
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void SectorChangeCheck()
		{
			// During a sector change sometimes ships would initialize and create calamity effects after the previous sector
			// destroyed them (Like the no-gravs and stars)

			// So we have a timing system, where once there has been a sector change, that would turn off all audio until some
			// delay has passed (Most configs have no delay)
			if (_currentSectorGuid != Sector.GlobalGUID)
			{
				// Within 2 seconds of the last SetCalamity the config is held at null, silencing
				// output while the sector change settles.
				if (Time.time - _timeChanged >= SECTOR_CHANGE_DISABLE_DELAY)
					CheckConfig();
				else
					_currentAudioConfig = null;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void FadeCurrentIntensityValue()
		{
			// The third argument is a rate, not a duration: with _fadeDuration 2 at 60 fps each
			// frame moves about 3.3% of the remaining gap, so the value approaches the target but
			// never exactly reaches it.
			_currentIntensityValue = Mathf.Lerp(_currentIntensityValue, _targetValue, _fadeDuration * Time.deltaTime);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void CheckConfig()
		{
			// Cleared first so that no match leaves no config and Update applies nothing.
			_currentAudioConfig = null;

			// Make a collection of the current calamity effects being played in the sector
			EventWorldEffectType[] effectsPlaying = Sector.DescriptorAdapter.CurrentEncounter.Effects;

			for (int i = 0; i < ConfigsPerSectorTwist.Length; i++)
			{
				// Check if the required effect is being played
				if (Array.IndexOf(effectsPlaying, ConfigsPerSectorTwist[i].calamityType) != -1)
				{
					_currentAudioConfig = ConfigsPerSectorTwist[i];
					// Requires SetCalamity to have supplied a twist since the last match, because
					// _activeSectorTwist is nulled right after.
					_currentSectorGuid = _activeSectorTwist.ContainerGuid;
					_activeSectorTwist = null;

					break;
				}
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void SetGlobalCalamityIntensity()
		{
			// Skips the FMOD call when the value is unchanged since the last write.
			if (_prevGlobalFmodParam != _currentIntensityValue)
			{
				// Near-zero intensity also stops the child emitters, not only lowers the
				// parameter.
				if (_currentIntensityValue <= 0.001)
					StopEmitters(_allChildEmitters);
				
				RuntimeManager.StudioSystem.setParameterByName(_currentAudioConfig.calamityParamName, _currentIntensityValue);
				
				_prevGlobalFmodParam = _currentIntensityValue;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void StopEmitters(StudioEventEmitter[] emitters)
		{
			if (emitters == null || emitters.Length == 0)
				return;
			
			foreach (StudioEventEmitter emitter in emitters)
			{
				if (emitter != null && emitter.IsPlaying())
					emitter.Stop();
			}
		}
	}
}
