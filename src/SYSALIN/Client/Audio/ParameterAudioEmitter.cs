/*
 * Sets one parameter on an emitter's FMOD event by cached id. Start resolves the id from the event
 * description by parameterName, then writes the threshold field as the first value.
 * SetParameterThreshold and SetParameterValue both write the given value directly.
 */
using FMODUnity;
using UnityEngine;

namespace SYSALIN.Client.Audio
{
	public partial class ParameterAudioEmitter : MonoBehaviour
	{
		[SerializeField] public StudioEventEmitter emitter;
		[SerializeField] public string parameterName;
		[SerializeField] public float threshold;
		public FMOD.Studio.PARAMETER_ID _parameterId;

		public void Start()
		{
			emitter.EventInstance.getDescription(out FMOD.Studio.EventDescription description);
			description.getParameterDescriptionByName(parameterName, out FMOD.Studio.PARAMETER_DESCRIPTION parameterDescription);
			_parameterId = parameterDescription.id;

			SetParameterThreshold(threshold);
		}

		public void SetParameterThreshold(float threshold)
		{
			SetParameterValue(threshold);
		}

		public void SetParameterValue(float value)
		{
			emitter.EventInstance.setParameterByID(_parameterId, value);
		}
	}
}
