using UnityEngine.Events;

namespace Gameplay.CompositeWeapons
{
	/// <summary>
	/// Tells the charge-up's effects how far it is charged whenever the charge changed.
	/// </summary>
	public partial class WeaponFeederChargeUp
	{
		/// <summary>
		/// Raised with the normalized charge once a frame in which the charge changed.
		/// </summary>
		public UnityEvent<float> OnChargeUpdated = new UnityEvent<float>();

		private float lastReportedCharge = float.NaN;

		public void LateUpdate()
		{
			if (chargeAmount == lastReportedCharge)
				return;

			lastReportedCharge = chargeAmount;
			OnChargeUpdated.Invoke(ChargeAmountNormalized);
		}
	}
}
