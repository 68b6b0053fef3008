/*
 * Pairs an array of CsTag values with a list of LevelStat entries serialized by reference, so each
 * entry keeps its concrete subclass.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Gameplay.Tags;
using UnityEngine;
using CsTag = Gameplay.Tags.CsTag;

[Serializable]
public class ExtendedCollectionLevelStat {
	public CsTag[] RequiredLocalTags;
	[SerializeReference]
	public List<LevelStat> Stats;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Validate() {
	}
}
