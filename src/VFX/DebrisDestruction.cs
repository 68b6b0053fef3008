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
	}
}
