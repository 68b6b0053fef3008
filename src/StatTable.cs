/*
 * An asset made from the CG/Data Tables/StatTable menu entry that lists StatStructure entries.
 * statLUT maps an int stat type to its StatStructure and is exposed through StatLUT. Init and the
 * lookups for context, inverted-buff flag and display type each work on that int stat type.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Client.Player.Interactions;
using UnityEngine;

[CreateAssetMenu(fileName = "StatTable", menuName = "CG/Data Tables/StatTable")]
public class StatTable : DataTable<StatTable> {
	[SerializeField]
	public List<StatStructure> statStructures;
	public ContextInfo Placeholder;

	public Dictionary<int, StatStructure> statLUT;
	public Dictionary<int, StatStructure> StatLUT {
		[MethodImpl(MethodImplOptions.NoInlining)]
		get { return default; }
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Init() { }

	[MethodImpl(MethodImplOptions.NoInlining)]
	public ContextInfo GetContext(int statType) { return default; }

	[MethodImpl(MethodImplOptions.NoInlining)]
	public bool GetInvertedBuffValue(int statType) { return default; }

	[MethodImpl(MethodImplOptions.NoInlining)]
	public StatStructure.EStatDisplayType GetDisplayType(int statType) { return default; }
}
