namespace VFX
{
	public partial class PlayerStatusPostEffects
	{
		/// <summary>
		/// How strongly the damage pulse shows, 0 (none) to 1.
		/// </summary>
		public float _damageStrength;

		public void ApplyDamageEffect(float intensity)
		{
			_damageStrength = UnityEngine.Mathf.Clamp01(intensity);
		}
	}
}
