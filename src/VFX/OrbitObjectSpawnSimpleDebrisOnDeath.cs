namespace VFX
{
	/// <summary>
	/// Spawns debris prefabs when the orbit object dies.
	/// </summary>
	public sealed class OrbitObjectSpawnSimpleDebrisOnDeath : AbstractOrbitObjectEffect
	{
		[System.Serializable]
		public class DebrisTypeAndDirection
		{
			public UnityEngine.GameObject Prefab;
			public UnityEngine.Transform SpawnTransform;
			/// <summary>
			/// Transform whose direction the debris moves along.
			/// </summary>
			public UnityEngine.Transform MovementDirectionTransform;
		}

		[UnityEngine.SerializeField]
		public OrbitObjectSpawnSimpleDebrisOnDeath.DebrisTypeAndDirection[] debrisTypes;
	}
}
