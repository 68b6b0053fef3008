/*
 * Holds one composite weapon's design: a reference to each part (core, magazine, mod rack, scope,
 * pivot, feeder, barrels, projectile, casing), with a stat descriptor for each, plus extra tags
 * and the double-pivot flag. ConstructWeapon copies all of these from a CompositeWeaponData asset.
 * RetrieveCopyOfMainStat pulls one typed stat out of a stat list. RequiredExtraPhotonViewCount
 * reports how many additional network views the barrels and a second pivot need.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gameplay.Damage;
using Newtonsoft.Json;
using ResourceAssets;
using UnityEngine;

namespace Gameplay.CompositeWeapons
{
	[Serializable]
	public partial class CompositeWeapon
	{
		/// <summary>
		/// The field initializer creates a new DamageType instance for each CompositeWeapon, so no
		/// two weapons start with the same one.
		/// </summary>
		public DamageType DamageType = ScriptableObject.CreateInstance<DamageType>();

		[CoreStatDescriptorRef] public WeaponStatDescriptorRef CoreStats;

		[ScopeStatDescriptorRef] public WeaponStatDescriptorRef ScopeStats;
		[PivotStatDescriptorRef] public WeaponStatDescriptorRef PivotStats;
		[FeederStatDescriptorRef] public WeaponStatDescriptorRef FeederStats;
		[BarrelStatDescriptorRef] public WeaponStatDescriptorRef BarrelStats;
		[ProjectileStatDescriptorRef] public WeaponStatDescriptorRef ProjectileStats;
		[CasingStatDescriptorRef] public WeaponStatDescriptorRef CasingStats;
		[MagazineStatDescriptorRef] public WeaponStatDescriptorRef MagazineStats;
		[ModRackStatDescriptorRef] public WeaponStatDescriptorRef ModRackStats;


		public WeaponCoreRef CoreElement;
		public WeaponMagazineRef MagazineElement;
		public WeaponModRackRef ModRackElement;
		public WeaponScopeRef ScopeElement;
		public WeaponPivotRef PivotElement;
		public WeaponFeederRef FeederElement;
		public WeaponBarrelPresentations BarrelElements;
		public WeaponProjectileRef ProjectileElement;
		public WeaponCasingRef CasingElement;

		/// <summary>
		/// Only the core part decides validity; the other part references may be unset.
		/// </summary>
		[JsonIgnore]
		public bool IsValid => CoreElement.IsValidRef;
		
		public bool IsDoublePivotWeapon = false;

		public string cachedWeaponDescription;
		[JsonIgnore]
		public string WeaponDescription
		{
			get
			{
				if (cachedWeaponDescription == null)
					GenerateWeaponDescription();

				return cachedWeaponDescription;
			}
		}

		public List<Tags.CsTag> AdditionalTags = new();
		
		/// <summary>
		/// Counts one view per barrel reference, taken from the legacy or the runtime list as
		/// BarrelElements says, plus one for a second pivot. A double-pivot weapon with two barrels
		/// needs 1 + 2 = 3.
		/// </summary>
		public int RequiredExtraPhotonViewCount()
		{
			if (BarrelElements.IsLegacyReference)
			{
				return (IsDoublePivotWeapon ? 1 : 0) + BarrelElements.LegacyElementReferences.Count;
			}
			return (IsDoublePivotWeapon ? 1 : 0) + BarrelElements.RuntimeElementReferences.Count;
		}

		public void GenerateWeaponDescription()
		{
		}

		/// <summary>
		/// Stat types are compared as ints. First throws InvalidOperationException when no stat in
		/// the list has the type. The result is a Copy&lt;T&gt; of the matching stat's data.
		/// </summary>
		public T RetrieveCopyOfMainStat<T>(List<StatBase> stats, StatType type)
			where T : Utilities.ModifiablePrimitive
		{
			var matchingStat = stats.First(x => x.Type == (int)type);
			return matchingStat.Data.Copy<T>();
		}


		/// <summary>
		/// Each part reference is copied even when it is empty, but its stat descriptor is copied
		/// only when the reference HasRef. For an empty part, the weapon keeps whatever descriptor
		/// it already held.
		/// </summary>
		public void ConstructWeapon(CompositeWeaponData data)
		{
			CoreElement = data.Data.CoreElement;
			if (data.Data.CoreElement.HasRef)
				CoreStats = data.Data.CoreStats;

			MagazineElement = data.Data.MagazineElement;
			if (data.Data.MagazineElement.HasRef)
				MagazineStats = data.Data.MagazineStats;

			ModRackElement = data.Data.ModRackElement;
			if (data.Data.ModRackElement.HasRef)
				ModRackStats = data.Data.ModRackStats;

			ScopeElement = data.Data.ScopeElement;
			if (data.Data.ScopeElement.HasRef)
				ScopeStats = data.Data.ScopeStats;

			PivotElement = data.Data.PivotElement;
			if (data.Data.PivotElement.HasRef)
				PivotStats = data.Data.PivotStats;

			FeederElement = data.Data.FeederElement;
			if (data.Data.FeederElement.HasRef)
				FeederStats = data.Data.FeederStats;

			BarrelElements = data.Data.BarrelElements;
			if (data.Data.BarrelElements.HasRef)
				BarrelStats = data.Data.BarrelStats;

			ProjectileElement = data.Data.ProjectileElement;
			if (data.Data.ProjectileElement.HasRef)
				ProjectileStats = data.Data.ProjectileStats;

			CasingElement = data.Data.CasingElement;
			if (data.Data.CasingElement.HasRef)
				CasingStats = data.Data.CasingStats;
		}
	}
}
