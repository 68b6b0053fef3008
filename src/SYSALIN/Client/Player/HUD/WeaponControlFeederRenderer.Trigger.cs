namespace SYSALIN.Client.Player.HUD
{
	public partial class WeaponControlFeederRenderer
	{
		/// <summary>
		/// The trigger's state as the reticle shows it.
		/// </summary>
		public struct TriggerInfo
		{
			/// <summary>
			/// How far the charge-up feeder is charged, 0 to 1.
			/// </summary>
			public float chargeupDelta;
		}

		/// <summary>
		/// The charge of the charge-up feeder; 0 when the weapon has none.
		/// </summary>
		public TriggerInfo GetTriggerInfo()
		{
			return new TriggerInfo
			{
				chargeupDelta = _chargeUpFeeder != null ? UnityEngine.Mathf.Clamp01(_chargeUpFeeder.ChargeAmountNormalized) : 0f
			};
		}
	}
}
