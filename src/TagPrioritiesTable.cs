/*
 * Lists prioritized tags and a default weight for tags that have no priority.
 */
using System;
using System.Collections.Generic;
using Gameplay.Tags;
using UnityEngine;

[CreateAssetMenu(fileName = "TagPrioritiesTable", menuName = "CG/Data Tables/TagPrioritiesTable")]
public class TagPrioritiesTable : DataTable <TagPrioritiesTable> {
	[SerializeField]
	public List <TagPriority> prioritizedTags;
	public int DefaultWeight;
	/// <summary>
	/// Not stored in the asset and not filled by any code in this file.
	/// </summary>
	[NonSerialized]
	public Dictionary <int, int> instantiatedPrioritizedTags;
}
