/*
 * Maps the local lifeform's irradiation onto a parameter of the geiger emitter's event. Start
 * looks up the parameter's id by name once. Each irradiation event from ObjectClientStateManager
 * then writes the excess over radiationThreshold, clamped to 0..1. The handler is added in
 * OnEnable and removed in OnDisable.
 */
using FMODUnity;
using UnityEngine;
using UnityEngine.Serialization;
using SYSALIN.Network;
using SYSALIN.Ship.Object;

namespace SYSALIN.Client.Audio
{
	public class GeigerAudioEffect : MonoBehaviour
	{
		[UnityEngine.SerializeField] public StudioEventEmitter geigerEmitter;
		[UnityEngine.SerializeField] public string geigerParameterName;
		[UnityEngine.SerializeField] public float radiationThreshold;
		public FMOD.Studio.PARAMETER_ID _parameterId;
		public readonly AutoUnsubscribeCollection _listeners = new();

		public void OnDisable()
		{
			ObjectClientStateManager.LocalLifeformIrradiationHandler -= UpdateGeigerLevelForPlayer;
			_listeners.Clear();
		}

		public void OnEnable()
		{
			ObjectClientStateManager.LocalLifeformIrradiationHandler += UpdateGeigerLevelForPlayer;
			_listeners.Add(() => ObjectClientStateManager.LocalLifeformIrradiationHandler -= UpdateGeigerLevelForPlayer);
		}

		public void Start()
		{
			// The id is resolved from the event's description by geigerParameterName, so the name
			// must match a parameter on that event.
			geigerEmitter.EventInstance.getDescription(out FMOD.Studio.EventDescription description);
			description.getParameterDescriptionByName(geigerParameterName, out FMOD.Studio.PARAMETER_DESCRIPTION parameterDescription);
			_parameterId = parameterDescription.id;
		}

		public void UpdateGeigerLevelForPlayer(ILifeform lifeform, float irradiation)
		{
			// With radiationThreshold 0.2: irradiation 0.5 gives 0.3, 1.5 clamps to 1, and 0.1
			// clamps to 0, so any level at or below the threshold writes 0.
			geigerEmitter.EventInstance.setParameterByID(_parameterId, Mathf.Clamp01(irradiation - radiationThreshold));
		}
	}
}
