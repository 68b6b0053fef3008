namespace VFX
{
	public sealed class OrbitObjectDeathEffect : AbstractOrbitObjectEffect
	{
		/// <summary>
		/// Raised when the orbit object dies.
		/// </summary>
		public UnityEngine.Events.UnityEvent OnDeath;
		/// <summary>
		/// Lets the effect play even when no sector is present.
		/// </summary>
		public bool AllowNullSector;
		/// <summary>
		/// Keeps data saved under the old field name.
		/// </summary>
		[UnityEngine.Serialization.FormerlySerializedAs("deathVfxPrefabs")]
		public HitVfxWithPositions[] DeathVfxPrefabs;
	}
}
