/*
 * Holds a hull's repairable and unrepairable HP pools beside live readings of the ship's current
 * and maximum hull HP, and derives fractions and display strings from them.
 */
using System;
using SYSALIN.Space;

namespace SYSALIN.Ship.Repair {
	[Serializable]
	public partial class HullState {
		public readonly PlayerControlledShip playerShip;

		public float repairableHp;
		public float unrepairableHp;

		public HullState( PlayerControlledShip playerShip) {
			this.playerShip = playerShip;
		}

		public float ShipHp => playerShip.SpaceCraft.Info.Hull.CurrentHp;
		public float HpFraction => ShipHp / playerShip.SpaceCraft.Info.Hull.MaxHp;
		/// <summary>
		/// Pools are reported as shares of max hull HP, e.g. 150 of 1000 is 0.15.
		/// </summary>
		public float RepairableHpFraction => repairableHp / playerShip.SpaceCraft.Info.Hull.MaxHp;
		public float UnrepairableHpFraction => unrepairableHp / playerShip.SpaceCraft.Info.Hull.MaxHp;

		public string GetHpString() {
			return $"{ShipHp:n0}/{playerShip.SpaceCraft.Info.Hull.MaxHp:n0}";
		}

		public string GetHpPercentString() {
			return $"{HpFraction * 100f:n1}%";
		}

		/// <summary>
		/// Sets both pools together, overwriting any earlier values.
		/// </summary>
		public void SetRepairableHp( float newRepairableHp, float newUnrepairableHp) {
			repairableHp = newRepairableHp;
			unrepairableHp = newUnrepairableHp;
		}
	}
}
