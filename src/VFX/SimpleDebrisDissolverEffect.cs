/*
 * Component holding settings for a mesh renderer shader property named by DISSOLVE_PROPERTY. The
 * settings are a delay and a dissolve duration, plus optional movement with speed, rotation and an
 * override direction. Minimum and maximum ranges for speed and rotation speed sit under the seed
 * header.
 */
namespace VFX
{
	public class SimpleDebrisDissolverEffect : UnityEngine.MonoBehaviour
	{
		public const string DISSOLVE_PROPERTY = "_StealthValue";

		public static readonly int DISSOLVE_PROPERTY_ID;
		[UnityEngine.SerializeField]
		public UnityEngine.MeshRenderer meshRenderer;
		[UnityEngine.SerializeField]
		public float delayBeforeDissolve;
		[UnityEngine.SerializeField]
		public float dissolveDuration;

		[UnityEngine.SerializeField]
		public bool useMovement;
		[UnityEngine.SerializeField]
		public float speed;
		[UnityEngine.SerializeField]
		public UnityEngine.Vector3 rotationVector;
		[UnityEngine.SerializeField]
		public float rotationSpeed;
		[UnityEngine.SerializeField]
		public bool useOverrideDirection;
		[UnityEngine.SerializeField]
		public UnityEngine.Transform overrideDirection;

		[UnityEngine.Header("If seed is used (deterministic if same seed)")]
		[UnityEngine.SerializeField]
		public float minSpeed;
		[UnityEngine.SerializeField]
		public float maxSpeed;
		[UnityEngine.SerializeField]
		public float minRotationSpeed;
		[UnityEngine.SerializeField]
		public float maxRotationSpeed;

		/// <summary>
		/// The underscore fields hold runtime state, such as material indexes, direction, timers
		/// and the chosen speeds, separate from the serialized settings above.
		/// </summary>
		public int[] _dissolveMaterialIndexes;
		public UnityEngine.Vector3 _direction;
		public UnityEngine.Transform _transform;

		public float _delayTimer;
		public float _dissolveTimer;
		public float _rotationSpeed;
		public UnityEngine.Vector3 _rotationVector;
		public float _speed;

		public bool _init;
	}
}
