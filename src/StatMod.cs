using System;
using System.Runtime.CompilerServices;
using Client.Player.Interactions;
using Gameplay.Tags;
using Gameplay.Utilities;
using UnityEngine;
using UnityEngine.Serialization;

[Serializable]
public partial class StatMod : IModifierSource {
	/// <summary>
	/// SerializeReference keeps the concrete PrimitiveModifier subtype.
	/// </summary>
	[SerializeReference]
	public PrimitiveModifier Mod;
	/// <summary>
	/// An int stat id, the same key type that StatTable's lookup uses.
	/// </summary>
	[StatTypeField]
	public int Type;

	/// <summary>
	/// FormerlySerializedAs lets data saved under the old field name still load into this field.
	/// </summary>
	[FormerlySerializedAs("TagRequirements")]
	public ModTagConfiguration TagConfiguration;


	/// <summary>
	/// The old name CustomRule is kept so that existing serialized references map to this field.
	/// </summary>
	[FormerlySerializedAs("CustomRule")]
	[SerializeReference]
	public ModDynamicCondition DynamicCondition;

	[SerializeReference]
	public ModDynamicValue DynamicValue;

	[NonSerialized]
	public IModifierSource _source;

	public StatMod()
	{
	}

	/// <summary>
	/// A mod of the stat with that id by the amount, combined as the mod type says; tag names the
	/// stat collection it is meant for.
	/// </summary>
	public StatMod(int statType, StatModType modType, float amount, string tag)
	{
		Type = statType;
		Mod = new FloatModifier { Amount = amount, Type = ToModifierType(modType), statType = statType };
		TargetTag = tag;
	}

	/// <summary>
	/// Puts the mod on the collection, unless it is already active there.
	/// </summary>
	public void Apply(StatCollection stats)
	{
		if (stats != null && !stats.ActiveModifiers.Contains(this))
		{
			stats.ApplyModifier(this);
		}
	}

	/// <summary>
	/// Ties the mod to the ability as its source, in place of an earlier one, and hands the
	/// ability back.
	/// </summary>
	public IModifierSource ClearAbility(IModifierSource ability)
	{
		SetSource(ability);
		return ability;
	}

	/// <summary>
	/// The name of the stat collection the mod is meant for; null for any.
	/// </summary>
	[NonSerialized]
	public string TargetTag;

	/// <summary>
	/// Flat adds, a percentage adds that share of the base, a percent multiplier multiplies, and a
	/// final clamp sets the value.
	/// </summary>
	public static ModifierType ToModifierType(StatModType modType)
	{
		switch (modType)
		{
			case StatModType.Percentage:
				return ModifierType.AdditiveMultiplier;
			case StatModType.PercentMultiplier:
				return ModifierType.Multiply;
			case StatModType.FinalClamp:
				return ModifierType.Set;
			default:
				return ModifierType.Flat;
		}
	}

	/// <summary>
	/// Set once a collection has initialised the mod's dynamic value.
	/// </summary>
	[NonSerialized]
	public bool IsInitialized;

	public PrimitiveModifier Modifier => Mod;

	public int StatType => Type;

	public ModTagConfiguration Configuration => TagConfiguration;

	/// <summary>
	/// Whatever applied this mod; the modifier carries the same source.
	/// </summary>
	public IModifierSource Source => _source;

	/// <summary>
	/// Re-checks the dynamic condition, which tells its listeners when the mod turns on or off.
	/// </summary>
	public void UpdateCondition()
	{
		DynamicCondition?.CheckIfActive();
	}

	public bool IsDynamic {
		[MethodImpl(MethodImplOptions.NoInlining)]
		get { return default; }
	}

	public bool HasDynamicCondition {
		[MethodImpl(MethodImplOptions.NoInlining)]
		get { return default; }
	}

	public bool HasDynamicValue {
		[MethodImpl(MethodImplOptions.NoInlining)]
		get { return default; }
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetSource(IModifierSource source)
	{
		_source = source;
		if (Mod != null)
		{
			Mod.Source = source;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void InitDynamicElements() { }

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void DestroyDynamicRules() { }

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void RecalculateMod() { }

	[MethodImpl(MethodImplOptions.NoInlining)]
	public Sprite Icon() { return default; }

	[MethodImpl(MethodImplOptions.NoInlining)]
	public string Description() { return default; }

	[MethodImpl(MethodImplOptions.NoInlining)]
	public string ImpactColorCodedDescription() { return default; }

	/// <summary>
	/// stacks defaults to 1 when a single instance is described.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public string ContextInfoDescription(int stacks = 1) { return default; }
}
