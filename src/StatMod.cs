using System;
using System.Runtime.CompilerServices;
using Client.Player.Interactions;
using Gameplay.Tags;
using Gameplay.Utilities;
using UnityEngine;
using UnityEngine.Serialization;

[Serializable]
public class StatMod : IModifierSource {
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
	public void SetSource(IModifierSource source) { }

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
