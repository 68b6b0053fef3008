/*
 * Unity component that holds renderer references, a current and a target value, and an atmosphere
 * point, with constants that pair temperature bounds with material values.
 */
namespace VFX
{
	public class ChangeMaterialByLocationTemperature : UnityEngine.MonoBehaviour
	{
		public const string RIME_PROPERTY = "_RimeIntensity";
		public const float MAX_MATERIAL_VALUE = 0;
		public const float MAX_TEMPERATURE_VALUE = 0;
		/// <summary>
		/// The pairs run against each other: the maximum temperature, 0, goes with material value
		/// 0, and the minimum, -120, goes with material value 1.
		/// </summary>
		public const float MIN_MATERIAL_VALUE = 1;
		public const float MIN_TEMPERATURE_VALUE = -120;
		public const float SPEED_OF_CHANGE = 1.5f;
		public const float THRESHOLD = 0.001f;
		[UnityEngine.SerializeField]
		public UnityEngine.Renderer[] renderers;

		public float _currentValue;
		public float _targetValue;
		public Gameplay.Atmosphere.AtmospherePoint _atmospherePoint;
	}
}
