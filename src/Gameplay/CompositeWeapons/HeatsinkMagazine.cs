/*
 * Limits firing by heat. Each shot adds HeatGeneratedOnFire and FixedUpdate subtracts
 * HeatDissipationPerSec scaled by deltaTime. Reaching MaxHeat locks firing until heat drops below
 * MaxHeat again. A separate warning flag toggles around MaxSafetyHeat. Start calls RegisterStats,
 * which rebuilds both modifiable stats and loads their base values from the profile stats of the
 * weapon's current core.
 */
using SYSALIN;
using SYSALIN.Ship.Modules.Weapons;
using Gameplay.Utilities;

namespace Gameplay.CompositeWeapons
{
	public partial class HeatsinkMagazine : WeaponMagazine
	{
		public float MaxHeat = 1.0f;
		public ModifiableFloat HeatDissipationPerSec = new ModifiableFloat(CommonModifierNames.WeaponHeatDissipationMultiplier, 0.5f);
		public ModifiableFloat HeatGeneratedOnFire = new ModifiableFloat(CommonModifierNames.WeaponHeatMultiplier, 0.5f);
		public float MaxSafetyHeat = 0.9f;
		public float _currentHeat;
		public bool _isOverheatCooling;
		public bool _isOverheatWarning;
		public System.Action OnOverheatCooling;
		public System.Action<bool> OnOverheatWarning;
		public System.Action OnCooledDown;
		
		public bool IsOverheatCooling => _isOverheatCooling;
		
		public float CurrentHeat => _currentHeat;
		
		public StatTagCollection Stats => CompositeWeaponModule.Stats;

		public void Start()
		{
			RegisterStats();
		}
		
		public void RegisterStats()
		{
			HeatGeneratedOnFire = new ModifiableFloat(CommonModifierNames.WeaponHeatMultiplier, 0.5f);
			HeatDissipationPerSec = new ModifiableFloat(CommonModifierNames.WeaponHeatDissipationMultiplier, 0.5f);
			HeatGeneratedOnFire.BaseValue = GameManager.Instance.GetProfileStatWithDefault(CompositeWeaponModule.weaponDatabaseReference.GetCurrentCore(), CommonModifierNames.WeaponHeatMultiplier, 0.5f);
			HeatDissipationPerSec.BaseValue = GameManager.Instance.GetProfileStatWithDefault(CompositeWeaponModule.weaponDatabaseReference.GetCurrentCore(), CommonModifierNames.WeaponHeatDissipationMultiplier, 0.5f);
		}

		public override bool TriggerFire(int projectilesShot)
		{
			// While cooling, no heat is added, but the base fire call still runs.
			if (!_isOverheatCooling && CompositeWeaponModule != null)
			{
				_currentHeat += HeatGeneratedOnFire.Value;

				// With the 0.5 defaults, the second shot reaches 1.0, which starts overheat and
				// sends the warning false. Because 1.0 also passes MaxSafetyHeat 0.9, the check
				// below then sets the warning true again.
				if (_currentHeat >= MaxHeat)
				{
					_isOverheatCooling = true;
					OnOverheatWarning?.Invoke(false);
					OnOverheatCooling?.Invoke();
				}

				if (!_isOverheatWarning && _currentHeat >= MaxSafetyHeat)
				{
					_isOverheatWarning = true;
					OnOverheatWarning?.Invoke(true);
				}
			}

			return base.TriggerFire(projectilesShot);
		}

		public void FixedUpdate()
		{
			if (_currentHeat > 0.0f)
			{
				// A single step can leave heat slightly below zero.
				_currentHeat -= HeatDissipationPerSec.Value * deltaTime;
			}

			if (_currentHeat < MaxHeat)
			{
				if (_isOverheatCooling)
				{
					OnCooledDown?.Invoke();
				}

				_isOverheatCooling = false;
			}

			if (_currentHeat < MaxSafetyHeat && _isOverheatWarning)
			{
				_isOverheatWarning = false;
				OnOverheatWarning?.Invoke(false);
			}
		}

		public override int CanFire()
		{
			if (recoilAmount > 0.0f || _isOverheatCooling)
				return 0;

			return MaxBulletsPerFire;
		}
	}
}
