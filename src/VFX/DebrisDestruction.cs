namespace VFX
{
	/// <summary>
	/// Holds separate objects for damage caused by the player ship and damage from any other
	/// source.
	/// </summary>
	public class DebrisDestruction : UnityEngine.MonoBehaviour
	{
		[UnityEngine.SerializeField]
		public UnityEngine.GameObject damageByPlayerShip;
		[UnityEngine.SerializeField]
		public UnityEngine.GameObject damageByOther;

		/// <summary>
		/// Spawns the effect that matches who caused the destruction at the point of impact.
		/// </summary>
		public void InstantiateDestructionVFX(UnityEngine.Vector3 impactPos, bool isHitByPlayerShip)
		{
			var prefab = isHitByPlayerShip ? damageByPlayerShip : damageByOther;
			if (prefab != null)
			{
				Instantiate(prefab, impactPos, transform.rotation);
			}
		}
	}
}
