namespace VFX
{
	/// <summary>
	/// A prefab paired with the transform it spawns at.
	/// </summary>
	[System.Serializable]
	public class HitVfxWithPositions
	{
		[UnityEngine.SerializeField]
		public UnityEngine.GameObject prefab;
		[UnityEngine.SerializeField]
		public UnityEngine.Transform spawnTransform;

		/// <summary>
		/// Spawns the prefab at the position, moved by spawnTransform's local offset and turned
		/// as it when set; nothing without a prefab.
		/// </summary>
		public void SpawnVfxWithOffset(UnityEngine.Vector3 position)
		{
			if (prefab == null)
			{
				return;
			}
			var offset = spawnTransform != null ? spawnTransform.localPosition : UnityEngine.Vector3.zero;
			var rotation = spawnTransform != null ? spawnTransform.rotation : UnityEngine.Quaternion.identity;
			UnityEngine.Object.Instantiate(prefab, position + offset, rotation);
		}
	}

	/// <summary>
	/// Drives emissive values on mesh materials when the destroyable component is hit.
	/// </summary>
	public class MeshEmissiveHitEffect : UnityEngine.MonoBehaviour
	{
		[UnityEngine.SerializeField]
		public UnityEngine.MeshRenderer[] meshRenderers;
		[UnityEngine.SerializeField]
		public SYSALIN.Space.DestroyableComponent destroyableComponent;
		[UnityEngine.SerializeField]
		public SYSALIN.Space.OrbitObject orbitObject;

		public float _value;
		/// <summary>
		/// One array of material indexes per mesh renderer, in the same order as meshRenderers.
		/// </summary>
		public int[][] _relevantMaterialIndexes;
		public float _transitionTimer;
		/// <summary>
		/// Set once the per-renderer material indexes have been gathered.
		/// </summary>
		public bool _init;
	}
}
