/*
 * Describes one kind of damage as a ScriptableObject asset: icon, description, death cause and a
 * table of damage multipliers per defense type. Lookups fall back to neutral values when a defense
 * type has no entry, and the same multiplier picks the size of the impact effect.
 */
using BufferedEvents.Impacts;
using SYSALIN.Client.Combat;
using SYSALIN.Game;
using Gameplay.Damage;
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

namespace Gameplay.Damage
{
	[CreateAssetMenu(fileName = "DamageType", menuName = "ScriptableObjects/DamageType")]
	public partial class DamageType : SerializedScriptableObject
	{
		[SerializeField] public Sprite Icon;
		public DefaultableLocalizedString Description;
		[FormerlySerializedAs("deathCauseMapping")] public DeathCause DeathCauseMapping;
		[FormerlySerializedAs("RelatedResistance"), StatTypeField] public int RelatedVulnerability = -1;
		[SerializeField] public Dictionary<DefenseType, float> _damageMultiplier = new Dictionary<DefenseType, float>();
		/// <summary>
		/// Position in DamageTypesTable.DamageTypes, filled in by that table rather than saved with
		/// the asset.
		/// </summary>
		[NonSerialized] public int Index;
		/// <summary>
		/// Multipliers at or above 1.2 count as strong and at or above 0.8 as medium when choosing
		/// an impact size.
		/// </summary>
		public const float STRONG_VFX_THRESHOLD = 1.2f, WEAK_VFX_THRESHOLD = .8f;

		public DamageType sourceType;
		private static DamageType heal, antiheal;
		/// <summary>Healing and its opposite, passed as the damage type of a heal; made on first use.</summary>
		public static DamageType Heal => heal != null ? heal : (heal = CreateNamed("Heal"));
		public static DamageType Antiheal => antiheal != null ? antiheal : (antiheal = CreateNamed("Antiheal"));
		/// <summary>
		/// Made with CreateInstance at run time rather than loaded from an asset; the getters' null
		/// check also rebuilds one after Unity destroys it.
		/// </summary>
		private static DamageType CreateNamed(string typeName)
		{
			var type = CreateInstance<DamageType>();
			type.name = typeName;
			return type;
		}

		public Dictionary<DefenseType, float> DamageMultipliers => _damageMultiplier;

		public DamageType SourceType => sourceType;

		public void SetSourceType(DamageType source)
		{
			sourceType = source;
		}

		/// <summary>
		/// A missing entry gives 1, so the damage passes unchanged.
		/// </summary>
		public float GetDamageMultiplier(DefenseType defenseType)
		{
			if (_damageMultiplier.TryGetValue(defenseType, out var multiplier))
			{
				return multiplier;
			}

			return 1;
		}

		public void AddNewDefenseType(DefenseType defenseType)
		{
			if (_damageMultiplier.ContainsKey(defenseType)) return;
			// A new entry is 1 for the table's default defense type and 0 for any other; an
			// existing entry is kept.
			_damageMultiplier.Add(defenseType, DefenseTypesTable.Instance.defaultDefenseType == defenseType ? 1 : 0);
		}

		/// <summary>
		/// Example: 1.5 gives Large, 1.0 Medium, 0.5 Small, and no entry gives Undefined.
		/// </summary>
		public ImpactSize GetVFXIntensity(DefenseType defenseType)
		{
			if (_damageMultiplier.TryGetValue(defenseType, out var multiplier))
			{
				if (multiplier >= STRONG_VFX_THRESHOLD)
				{
					return ImpactSize.Large;
				}
				if (multiplier >= WEAK_VFX_THRESHOLD)
				{
					return ImpactSize.Medium;
				}
				return ImpactSize.Small;
			}
			return ImpactSize.Undefined;
		}
	}
}
