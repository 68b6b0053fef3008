/*
 * Component configuring a spinning death sequence. Spawn groups each carry a prefab, a spawn
 * chance from 0 to 1 and a deviation angle range. It also has an explode time range, forward and
 * spin speeds, optional deviation spin, a rotation axis and raycast distance and interval. Runtime
 * fields hold timers, a deviation angle, a layer mask and a seed.
 */
namespace VFX
{
	public class SpinningDeathEffect : UnityEngine.MonoBehaviour
	{
		[System.Serializable]
		public class SpawnGroup
		{
			public UnityEngine.GameObject Prefab;
			/// <summary>
			/// The Range attribute limits ChanceToSpawn to 0 to 1 in the inspector.
			/// </summary>
			[UnityEngine.Range(0, 1)]
			public float ChanceToSpawn;
			public float MinDeviationAngle;
			public float MaxDeviationAngle;
		}

		[UnityEngine.SerializeField]
		public SpinningDeathEffect.SpawnGroup[] spawnPrefabs;
		[UnityEngine.SerializeField]
		public float minDeathExplodeTime;
		[UnityEngine.SerializeField]
		public float maxDeathExplodeTime;
		/// <summary>
		/// deathPrefabs reuses the SpawnGroup type of spawnPrefabs.
		/// </summary>
		[UnityEngine.SerializeField]
		public SpinningDeathEffect.SpawnGroup[] deathPrefabs;
		[UnityEngine.SerializeField]
		public float forwardSpeed;
		[UnityEngine.SerializeField]
		public float spinSpeed;
		[UnityEngine.SerializeField]
		public bool useDeviationSpin;
		[UnityEngine.SerializeField]
		public float minDeviationAngle;
		[UnityEngine.SerializeField]
		public float maxDeviationAngle;
		[UnityEngine.SerializeField]
		public UnityEngine.Vector3 rotationAxis;
		[UnityEngine.SerializeField]
		public float raycastDistance;
		[UnityEngine.SerializeField]
		public float raycastInterval;

		public float _timeElapsed;
		public float _explosionTime;
		public float _deviationAngle;
		public UnityEngine.Transform _thisTransform;
		public UnityEngine.LayerMask _raycastLayerMask;
		public float _raycastTime;
		public int _seed;
	}
}
