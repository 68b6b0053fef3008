namespace VFX
{
	/// <summary>
	/// Enables pre-existing child objects, such as cracks, as damage is taken.
	/// </summary>
	public sealed class OrbitObjectPersistentGameObjectEffect : AbstractOrbitObjectEffect
	{
		[UnityEngine.Header("Basic info")]
		[UnityEngine.SerializeField]
		public float threshold;
		[UnityEngine.Header("Reference the parent to PRE-EXISTING gameobjects like CRACKS - these objects will be toggled on as damage is taken")]
		[UnityEngine.SerializeField]
		public UnityEngine.Transform persistentDamageEffectParent;
		/// <summary>
		/// Children still hidden; they are enabled from this list as tiers are crossed.
		/// </summary>
		public readonly System.Collections.Generic.List<UnityEngine.GameObject> _hiddenEffects;

		public float _lastHitPointTier;
		public float _startHitPoints;
	}
}
